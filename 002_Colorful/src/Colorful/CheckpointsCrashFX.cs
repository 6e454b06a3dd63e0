/*
 * In checkpoint races, enables the scene's HueSaturationValue effect and each frame eases its
 * saturation toward -100 and its value toward -20, draining the picture of colour. In other modes
 * the object deactivates itself, and disabling it turns the effect off again.
 */
using UnityEngine;
#pragma warning disable 1591

namespace Colorful
{
    public class CheckpointsCrashFX : MonoBehaviour
    {
        private HueSaturationValue hueSaturationValue;
        void Start()
        {
            if (Chapters.Instance.GetCurrentRace().mode == GameManager.GameMode.Checkpoints)
            {
                hueSaturationValue = FindObjectOfType(typeof(HueSaturationValue)) as HueSaturationValue;
                hueSaturationValue.enabled = true;
            }
            else
            {

                gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            if (hueSaturationValue)
            {
                hueSaturationValue.enabled = false;
            }
        }

        void Update()
        {
            if (Chapters.Instance.GetCurrentRace().mode == GameManager.GameMode.Checkpoints)
            {
                // A Lerp factor of deltaTime makes the change gradual rather than instant.
                hueSaturationValue.MasterSaturation = Mathf.Lerp(hueSaturationValue.MasterSaturation, -100f, 1f * Time.deltaTime);
                hueSaturationValue.MasterValue = Mathf.Lerp(hueSaturationValue.MasterValue, -20f, 1f * Time.deltaTime);
            }
        }
    }
}
