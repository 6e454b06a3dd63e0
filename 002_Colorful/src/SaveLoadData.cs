/*
 * Saves five shared instances with BinaryFormatter, each to its own .wl file under
 * Application.persistentDataPath: chapters, purchases, car, quality and settings. Save methods
 * overwrite the file with the current Instance. Load methods, when the file exists, replace the
 * static Instance with the deserialized object. Code holding the old instance therefore does not
 * see loaded values. A missing file leaves Instance untouched.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveLoadData
{
    public static void SaveChaters()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates an existing file, so each save replaces the previous data
        // entirely.
        FileStream fileStream = File.Create(Application.persistentDataPath + "/chaptersData.wl");
        // BinaryFormatter serializes the whole object graph, so every class it reaches must be
        // marked Serializable.
        bf.Serialize(fileStream, Chapters.Instance);
        fileStream.Close();
    }


    public static void SavePurchaser()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fileStream = File.Create(Application.persistentDataPath + "/purchaserData.wl");
        bf.Serialize(fileStream, GamePurchaseManager.Instance);
        fileStream.Close();
    }
    public static void SaveCar()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fileStream = File.Create(Application.persistentDataPath + "/carData.wl");
        bf.Serialize(fileStream, CarManager.Instance);
        fileStream.Close();
    }
    public static void SaveQuality()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fileStream = File.Create(Application.persistentDataPath + "/qualityData.wl");
        bf.Serialize(fileStream, QualityManager.Instance);
        fileStream.Close();
    }

    public static void SaveSettings()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fileStream = File.Create(Application.persistentDataPath + "/settingsData.wl");
        bf.Serialize(fileStream, SettingsManager.Instance);
        fileStream.Close();
    }
    public static void LoadChapters()
    {
        if (File.Exists(Application.persistentDataPath + "/chaptersData.wl"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream fileStream = File.Open(Application.persistentDataPath + "/chaptersData.wl", FileMode.Open);
            Chapters.Instance = (Chapters)bf.Deserialize(fileStream);
            fileStream.Close();
            Debug.Log("Load chapters");
        }
    }
    public static void LoadPurchaser()
    {
        if (File.Exists(Application.persistentDataPath + "/purchaserData.wl"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream fileStream = File.Open(Application.persistentDataPath + "/purchaserData.wl", FileMode.Open);
            // Replaces the instance GamePurchaseManagerMono installed, so the inspector values act
            // only when no save exists yet.
            GamePurchaseManager.Instance = (GamePurchaseManager)bf.Deserialize(fileStream);
            fileStream.Close();
            Debug.Log("Load LoadPurchaser");
        }
    }
    public static void LoadCar()
    {
        if (File.Exists(Application.persistentDataPath + "/carData.wl"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream fileStream = File.Open(Application.persistentDataPath + "/carData.wl", FileMode.Open);
            CarManager.Instance = (CarManager)bf.Deserialize(fileStream);
            fileStream.Close();
            Debug.Log("Load car");
        }
    }

    public static void LoadQuality()
    {
        if (File.Exists(Application.persistentDataPath + "/qualityData.wl"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream fileStream = File.Open(Application.persistentDataPath + "/qualityData.wl", FileMode.Open);
            QualityManager.Instance = (QualityManager)bf.Deserialize(fileStream);
            fileStream.Close();
            Debug.Log("Load quality");
        }
    }

    /// <summary>
    /// Returns true only when saved settings were loaded. Otherwise it writes the current settings
    /// so a file exists next time and returns false. SettingsManagerMono uses that false result to
    /// start locale detection.
    /// </summary>
    public static bool LoadSettings()
    {
        if (File.Exists(Application.persistentDataPath + "/settingsData.wl"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream fileStream = File.Open(Application.persistentDataPath + "/settingsData.wl", FileMode.Open);
            SettingsManager.Instance = (SettingsManager)bf.Deserialize(fileStream);
            fileStream.Close();
            Debug.Log("Load settings");
            return true;
        }
        SaveSettings();
        return false;
    }
}
