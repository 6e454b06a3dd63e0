/*
 * Keeps this object active only while the current quality preset enables traffic inside glass,
 * checking at start and again on each quality change.
 */
using UnityEngine;

public class QualityTrafficGlass : MonoBehaviour
{

    void Start()
    {

        if (!QualityManager.Instance.GetCurrentQualityStep().trafficInsideGlass)
        {
            gameObject.SetActive(false);
        }
        QualityManager.onChangeQuality += Enable;
    }

    void Enable()
    {
        if (!QualityManager.Instance.GetCurrentQualityStep().trafficInsideGlass)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
