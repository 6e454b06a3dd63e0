/*
 * Recycles an AI car along the road: once the player's z is more than 150 below this car's,
 * Replace moves it to the player's z plus 75. It keeps its starting x, y and rotation there. Hard
 * hits on other cars only log a message.
 */
using UnityEngine;

public class AIRestart : MonoBehaviour
{

    RCC_CarControllerV3 player;
    Rigidbody playerRb;
    Rigidbody rb;

    Vector3 defPos;
    Quaternion defRot;
    // Use this for initialization
    void Start()
    {
        player = GameManager.Instance.player;
        rb = GetComponent<Rigidbody>();
        playerRb = player.GetComponent<Rigidbody>();

        defPos = rb.transform.position;
        defRot = rb.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (player.transform.position.z < transform.position.z - 150)
        {
            Replace();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {

        if (collision.transform.tag == "Car")
        {
            if (collision.relativeVelocity.magnitude > 20)
            {
                Debug.Log("AI crash car");
            }
        }
    }

    void Replace()
    {
        rb.transform.rotation = defRot;
        rb.transform.position = new Vector3(defPos.x, defPos.y, player.transform.position.z + 75f);
        // Example: a player z speed of 30 gives this car 21; its x and y speeds and spin are
        // zeroed.
        rb.velocity = new Vector3(0f, 0f, playerRb.velocity.z * 0.7f);
        rb.angularVelocity = Vector3.zero; 
    }

}
