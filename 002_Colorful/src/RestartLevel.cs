using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : MonoBehaviour {
    void OnGUI() {
        // Reloading by name restarts the active scene from its initial state; leaving gameplay first
        // clears the race's flags and static events, as the loading scene does.
        if (GUI.Button(new Rect(50, 100, 100, 50), "Restart"))
        {
            GameManager.Instance.ExitGameplay();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
