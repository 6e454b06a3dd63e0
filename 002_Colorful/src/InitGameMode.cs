/*
 * Spawns the prefab that runs the selected game mode when the race scene starts, after clearing
 * the end-of-race flag so the new race begins unfinished.
 */
using UnityEngine;

public class InitGameMode : MonoBehaviour
{
    public GameObject prefabModeFreeride;
    public GameObject prefabModeMissions;
    public GameObject prefabModeCheckpoints;
    public GameObject prefabModePolice;
    public GameObject prefabModeTimeRace;
    public GameObject prefabModeHunter;
    public GameObject prefabModeBot;

    void Start()
    {
        GameManager.Instance.endRace = false;
        // Until the tutorial is marked finished, the time race prefab is used whatever mode is
        // selected.
        if (!PlayerPrefs.HasKey("EndTutorial"))
        {
            Instantiate(prefabModeTimeRace);
            return;
        }
        // Modes without a case here, such as DailyBonus, spawn nothing.
        switch (GameManager.Instance.currentGameMode)
        {
            case GameManager.GameMode.Freeride:
                Instantiate(prefabModeFreeride);
                break;
            case GameManager.GameMode.Mission:
                Instantiate(prefabModeMissions);
                break;
            case GameManager.GameMode.Checkpoints:
                Instantiate(prefabModeCheckpoints);
                break;
            case GameManager.GameMode.Police:
                Instantiate(prefabModePolice);
                break;
            case GameManager.GameMode.TimeRace:
                Instantiate(prefabModeTimeRace);
                break;
            case GameManager.GameMode.Hunter:
                Instantiate(prefabModeHunter);
                break;
            case GameManager.GameMode.Bot:
                Instantiate(prefabModeBot);
                break;
        }


    }
    
}
