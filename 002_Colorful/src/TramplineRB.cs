/*
 * Trampoline body that follows the player while the jump is active and is parked at (0,-2,0)
 * otherwise.
 */
using UnityEngine;

public class TramplineRB : MonoBehaviour
{
	private Rigidbody rb;

	private Rigidbody rbPlayer;

	public BoxCollider col;

	private bool set;

	private void Start()
	{
		col = GameObject.Find("Trmpline").GetComponent<BoxCollider>();
		rb = GetComponent<Rigidbody>();
		rbPlayer = GameManager.Instance.player.GetComponent<Rigidbody>();
	}

	private void FixedUpdate()
	{
		if (!GameManager.Instance.useJump)
		{
			base.transform.position = new Vector3(0f, -2f, 0f);
			return;
		}
		if (!set)
		{
			set = true;
			// Runs once: a forward ray of up to 10 m stretches the collider depth to 1 plus half
			// the hit distance. With no hit the distance is 0, so the depth is 1.
			Physics.Raycast(col.transform.root.transform.position, col.transform.forward, out var hitInfo, 10f);
			col.size = new Vector3(col.size.x, col.size.y, 1f + hitInfo.distance / 2f);
			Debug.Log("distance " + hitInfo.distance);
		}
		// Matching the player's velocity keeps contacts consistent with the followed transform.
		rb.velocity = rbPlayer.velocity;
	}

	private void Update()
	{
		if (GameManager.Instance.useJump)
		{
			base.transform.position = GameManager.Instance.player.transform.position;
			base.transform.rotation = GameManager.Instance.player.transform.rotation;
		}
	}
}
