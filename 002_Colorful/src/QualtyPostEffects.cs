/*
 * Applies the motion blur, bloom and realtime reflection object, and tunes them to the device.
 * When the preset has no post effects, all three are turned off and shaders get the static
 * cubemap, and until tuning is saved a five-second FPS probe may raise quality to High. Otherwise
 * the saved flags are applied, and a probe adds one effect at a time while the average FPS stays
 * above 35. It saves the count once the rate settles or drops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QualtyPostEffects : MonoBehaviour
{

    public CoolMotionBlur blur;
    public BloomPro bloom;
    public GameObject reflection;
    public Cubemap rtCubemap;
    int countPostFX = 0;

    void Awake()
    {
        // OnEnable doubles as the quality-change handler, so switching the level reapplies
        // everything here.
        QualityManager.onChangeQuality += OnEnable;
    }

    void OnEnable()
    {


        if (!QualityManager.Instance.GetCurrentQualityStep().postEffects)
        {
            blur.enabled = false;
            bloom.enabled = false;
            reflection.SetActive(false);
            // Without realtime reflections, shaders read the static cubemap through this global
            // texture.
            Shader.SetGlobalTexture("_CubeRT", rtCubemap);


            if (!QualityManager.Instance.SetPostFX)
            {
                StartCoroutine(CheckFPSMid());
            }
            Debug.Log("low set quality");
        }
        else
        {
            blur.enabled = QualityManager.Instance.FXbloor;
            bloom.enabled = QualityManager.Instance.FXbloom;
            reflection.SetActive(QualityManager.Instance.FXrealtimeReflections);
            Debug.Log("Start set quality");
            // The count is rebuilt from the saved flags so that the probe continues from the
            // current step.
            countPostFX = 0;
            if (QualityManager.Instance.FXbloor)
            {
                countPostFX++;
            }
            if (QualityManager.Instance.FXbloom)
            {
                countPostFX++;
            }
            if (QualityManager.Instance.FXrealtimeReflections)
            {

                countPostFX++;

            }
            else
            {
                Shader.SetGlobalTexture("_CubeRT", rtCubemap);
            }
            StartCoroutine(CheckPostFX());

        }

    }

    /// <summary>
    /// Takes one FPS sample now and four more one second apart, then averages them. Above 35 it
    /// enables the next effect in the order reflection, blur, bloom, and probes again. Above 30 it
    /// keeps the current set. At 30 or below it drops one step before saving. If all three effects
    /// are on and the rate is still high, it saves the full set.
    /// </summary>
    IEnumerator CheckPostFX()
    {
        int sumFPS = FPScounter.Instance.GetFPS();
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(1);
            sumFPS += FPScounter.Instance.GetFPS();
        }
        // Nothing changes once the race has ended or the tuning is already saved. This is also
        // what stops the probe that restarts after a save.
        if (!GameManager.Instance.endRace && !QualityManager.Instance.SetPostFX)
        {
            // Samples of 40, 38, 36, 34 and 32 sum to 180 and average 36, which beats the target
            // of 35.
            float averqeFPS = sumFPS / 5.0f;
            Debug.Log("Average fps " + averqeFPS);
            float FPSTarget = 35.0f;
            if (averqeFPS > FPSTarget)
            {
                if (!reflection.active)
                {
                    reflection.SetActive(true);
                    countPostFX = 1;

                }
                else if (!blur.enabled)
                {
                    blur.enabled = true;
                    countPostFX = 2;
                }
                else if (!bloom.enabled)
                {
                    bloom.enabled = true;
                    countPostFX = 3;
                }
                else
                {
                    SavePostFX();
                }
                StartCoroutine(CheckPostFX());
            }
            else if (averqeFPS > FPSTarget - 5)
            {
               
                SavePostFX();

            }
            else
            {
                // With a count of 2 and an average of 28, the count drops to 1, so only
                // reflections are saved.
                countPostFX = Mathf.Clamp(countPostFX - 1, 0, 3);
                SavePostFX();
            }
            Debug.Log("count post fx " + countPostFX);
        }
    }

    /// <summary>
    /// Maps the count to flags in the order reflections, then blur, then bloom. SetPostFXToDevice
    /// then marks tuning as done and saves.
    /// </summary>
    private void SavePostFX()
    {
        switch (countPostFX)
        {
            case 0:
                QualityManager.Instance.FXbloor = false;
                QualityManager.Instance.FXbloom = false;
                QualityManager.Instance.FXrealtimeReflections = false;
                Shader.SetGlobalTexture("_CubeRT", rtCubemap);
                break;
            case 1:
                QualityManager.Instance.FXbloor = false;
                QualityManager.Instance.FXbloom = false;
                QualityManager.Instance.FXrealtimeReflections = true;
                break;
            case 2:
                QualityManager.Instance.FXbloor = true;
                QualityManager.Instance.FXbloom = false;
                QualityManager.Instance.FXrealtimeReflections = true;
                break;
            case 3:
                QualityManager.Instance.FXbloor = true;
                QualityManager.Instance.FXbloom = true;
                QualityManager.Instance.FXrealtimeReflections = true;
                break;
        }

        QualityManager.Instance.SetPostFXToDevice();

    }

    /// <summary>
    /// Averages five samples the same way as CheckPostFX. Above 40 it switches the level to High,
    /// which raises onChangeQuality and reruns OnEnable with the High preset.
    /// </summary>
    IEnumerator CheckFPSMid()
    {
        int sumFPS = FPScounter.Instance.GetFPS();
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(1);
            sumFPS += FPScounter.Instance.GetFPS();
        }

        float averqeFPS = sumFPS / 5.0f;

        float FPSTarget = 40.0f;

        if (averqeFPS > FPSTarget)
        {
            QualityManager.Instance.SetLevelQualityHigh();
        }
    }
}
