/*
 * On start, activates go when a saved preference flag exists, then deletes the flag so it acts
 * once.
 */
using UnityEngine;

public class MenuEnableSelectChapter : MonoBehaviour
{
    public GameObject go;
    void Start()
    {
        if (PlayerPrefs.HasKey("EnableSelectChapter"))
        {
            go.SetActive(true);
        }
        PlayerPrefs.DeleteKey("EnableSelectChapter");
    }
}
