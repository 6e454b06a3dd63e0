using UnityEngine;
#pragma warning disable 1591

namespace Colorful
{
    public class CheckpointsCrashFX : MonoBehaviour
    {
        private HueSaturationValue temp;
        void Start()
        {
            if (Chapters.Instance.GetCurrentRace().mode == GameManager.GameMode.Checkpoints)
            {
                temp = FindObjectOfType(typeof(HueSaturationValue)) as HueSaturationValue;
                temp.enabled = true;
            }
            else
            {

                gameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
            if (temp)
            {
                temp.enabled = false;
            }
        }

        void Update()
        {
            if (Chapters.Instance.GetCurrentRace().mode == GameManager.GameMode.Checkpoints)
            {
                temp.MasterSaturation = Mathf.Lerp(temp.MasterSaturation, -100f, 1f * Time.deltaTime);
                temp.MasterValue = Mathf.Lerp(temp.MasterValue, -20f, 1f * Time.deltaTime);
            }
        }
    }
}
