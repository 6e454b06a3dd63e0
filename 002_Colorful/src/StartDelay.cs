/*
 * Raises onStart once, delay seconds after Start. Invoke refers to Active by its name as a string,
 * so renaming that method breaks the call.
 */
using UnityEngine;
using UnityEngine.Events;

public class StartDelay : MonoBehaviour
{
    public RCC_CarControllerV3 playerCar;

    public UnityEvent onStart;

    public float delay = 3;

	void Start ()
    {
        Invoke("Active", delay);
	}

    void Active()
    {
        onStart.Invoke();
    }
}
