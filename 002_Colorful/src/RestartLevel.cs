using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour {
    void OnGUI() {
        // Reloading by name restarts the active scene from its initial state.
        if (GUI.Button(new Rect(50, 100, 100, 50), "Restart"))
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
