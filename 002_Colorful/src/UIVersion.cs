/*
 * Shows the application version after the prefix "Version: " on this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVersion : MonoBehaviour
{

    void Start()
    {
        GetComponent<Text>().text = "Version: " + Application.version;
    }
}
