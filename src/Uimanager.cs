/*
 * Holds the score and coin totals in one static instance, set on Awake together with isplay, and
 * adds each award to both totals.
 */
using UnityEngine;

public class Uimanager : MonoBehaviour {
    public static Uimanager instance;
    public static bool isplay;
    public int enmylength;
    public int nowenmylength;
    public int score;
    public int coin;

    void Awake() {
        instance = this;
        isplay = true;
    }
    // Keeps "MAX_SCORE", which the leaderboard submits, at the best score.
    public void UpDateData(int score, int coin) {
        this.score += score;
        this.coin += coin;
        // GetInt gives 0 for a missing key, so the first positive total becomes the best.
        if (this.score > PlayerPrefs.GetInt("MAX_SCORE")) {
            PlayerPrefs.SetInt("MAX_SCORE", this.score);
        }
    }
}
