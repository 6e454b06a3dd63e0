using UnityEngine;

/// <summary>
/// Keeps this object active only while the current quality preset enables level lights, checking at
/// start and again whenever the quality level changes.
/// </summary>
public class QuallityLightOnLevel : MonoBehaviour
{

    void Start()
    {
        if (!QualityManager.Instance.GetCurrentQualityStep().lightsOnLevel)
        {
            gameObject.SetActive(false);
        }
        QualityManager.onChangeQuality += Enable;
    }

    void Enable()
    {
        if (!QualityManager.Instance.GetCurrentQualityStep().lightsOnLevel)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
