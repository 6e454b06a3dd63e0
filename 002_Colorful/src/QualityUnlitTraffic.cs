/*
 * Start is empty, so this component does nothing at run time.
 */
using UnityEngine;

public class QualityUnlitTraffic : MonoBehaviour
{
    void Start()
    {
    }
}
