/*
 * Installs the inspector-configured car data as the shared CarManager instance and keeps this
 * object across scene loads. It then loads saved car data, and re-stamps and saves it when the
 * stored version differs from the app version. On quit it reports the star count that was recorded
 * at session start.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarManagerMono : MonoBehaviour
{
    public CarManager initCarManager;

    void Awake()
    {
        CarManager.Instance = initCarManager;
        DontDestroyOnLoad(gameObject);
        SaveLoadData.LoadCar();

        if (Application.version != CarManager.Instance.version)
        {
            ReplaceCarParametrs();
        }


    }

    void ReplaceCarParametrs()
    {
        CarManager.Instance.version = Application.version;
        SaveLoadData.SaveCar();
    }

    void SetInitSpecs()
    {
        for (int x = 0; x < initCarManager.cars.Length; x++)
        {
            // Fixed steering multipliers for upgrades one to three.
            initCarManager.cars[x].steerAngle.upgradeMultiplier[0] = 1.1f;
            initCarManager.cars[x].steerAngle.upgradeMultiplier[1] = 1.2f;
            initCarManager.cars[x].steerAngle.upgradeMultiplier[2] = 1.35f;
        }
    }


    void OnApplicationQuit()
    {
        // The value comes from the key ChaptersMono writes in Awake.
        AnalyticsManager.Instance.CustomEvent("Add star on session", new Dictionary<string, object> { { "add stars", PlayerPrefs.GetInt("StartSessionStars") } });
    }
}
