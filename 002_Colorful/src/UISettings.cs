/*
 * Drives the settings screen. Awake loads the saved settings, and Start pushes the stored quality,
 * units, control scheme and volumes into the buttons and sliders. Each Select method writes its
 * value to SettingsManager or QualityManager, marks the chosen button active and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : MonoBehaviour
{

    public GameObject[] qualityBtn;
    public GameObject[] unitsBtn;
    public GameObject[] controlsBtn;
    public Slider soundSlider;
    public Slider musicSlider;

    void Awake()
    {
        SaveLoadData.LoadSettings();
    }

    void Start()
    {
        // Reapplying the stored quality here also raises onChangeQuality and saves again.
        SelectQuality((int)QualityManager.Instance.currentLevelQuality);
        SelectUnits(SettingsManager.Instance.units);
        SelectControl(SettingsManager.Instance.controls);
        musicSlider.value = SettingsManager.Instance.musicVolume;
        soundSlider.value = SettingsManager.Instance.soundVolume;
    }

    public void SelectSound(float value)
    {
        SettingsManager.Instance.soundVolume = value;
        SaveLoadData.SaveSettings();
    }

    public void SelectMusic(float value)
    {
        SettingsManager.Instance.musicVolume = value;
        SaveLoadData.SaveSettings();
    }

    public void SelectQuality(int type)
    {
        // Only 0 to 2 are handled, and each case activates the matching button. Any other value
        // changes nothing.
        switch (type)
        {
            case 0:
                QualityManager.Instance.SetLevelQualityLow();
                qualityBtn[0].SetActive(true);
                break;
            case 1:
                QualityManager.Instance.SetLevelQualityMedium();
                qualityBtn[1].SetActive(true);
                break;
            case 2:
                QualityManager.Instance.SetLevelQualityHigh();
                qualityBtn[2].SetActive(true);
                break;
        }
    }

     
    public void SelectUnits(int type)
    {
        SettingsManager.Instance.units = type;
        // type indexes the button array directly, so it must be in range. Buttons are only
        // activated here, never deactivated.
        unitsBtn[type].SetActive(true);
        SaveLoadData.SaveSettings();
    }

    public void SelectControl(int type)
    {
        SettingsManager.Instance.controls = type;
        controlsBtn[type].SetActive(true);
        SaveLoadData.SaveSettings();
    }

}
