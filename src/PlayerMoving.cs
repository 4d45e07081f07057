/*
 * Keeps the most recently awakened instance in a static field for lookup.
 */
using UnityEngine;

public class PlayerMoving : MonoBehaviour {
    public static PlayerMoving instance;

    void Awake() {
        instance = this;
    }
}
