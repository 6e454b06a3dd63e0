/*
 * Keeps the object at height 1.3 and aims it at jointOnCar every frame.
 */
using UnityEngine;

public class TramplineParalell : MonoBehaviour
{
	public Transform jointOnCar;

	private void Update()
	{
		base.transform.position = new Vector3(base.transform.position.x, 1.3f, base.transform.position.z);
		base.transform.LookAt(jointOnCar.position);
	}
}
