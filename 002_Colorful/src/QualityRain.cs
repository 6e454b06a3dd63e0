/*
 * Keeps this object active only while the current preset has rain, checking at start and on each
 * quality change. When the object is destroyed, the shared change event is cleared for all
 * listeners.
 */
using UnityEngine;

public class QualityRain : MonoBehaviour {

    void Start () {
	    if (!QualityManager.Instance.GetCurrentQualityStep().rain)
	    {
	        gameObject.SetActive(false);
	    }

        QualityManager.onChangeQuality += Enable;
    }

    void Enable()
    {
        if (!QualityManager.Instance.GetCurrentQualityStep().rain)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    void OnDestroy()
    {
        QualityManager.Instance.NullDelegate();
    }
}
