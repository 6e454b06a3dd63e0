/*
 * Sets targetFPS as the application's frame rate cap once at startup.
 */
using UnityEngine;

public class TargetFPS : MonoBehaviour {

    public int targetFPS = 60;

    void Start() {
        Application.targetFrameRate = targetFPS;
    }
}
