using UnityEngine;

public class ItemManager : MonoBehaviour {
    private static ItemManager instance;
    public static ItemManager Instance {
        get {
            return instance;
        }
    }
    void Awake() {
        instance = this;
    }
    // The star flying up from position is art; its award goes to Uimanager.
    public void ShowStarMove(Vector3 position, int score, int coin) {
        Uimanager.instance.UpDateData(score, coin);
    }
}
