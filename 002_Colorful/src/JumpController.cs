/*
 * Runs the timed jump boost. EnableJump raises the player's boost input to 3.5, shows the
 * trampoline and sets GameManager.useJump, and DisableJump undoes all of this five seconds later
 * through Invoke. While the boost is 3.5, FixedUpdate keeps a downward force on the parent
 * ConstantForce and zeroes spin about x and z.
 */
using UnityEngine;

public class JumpController : MonoBehaviour {

    RCC_CarControllerV3 player;
    ConstantForce constForce;
    Rigidbody rb;

    public GameObject trampline;

    float timeEnabled = 5;

	void Start ()
    {
        player = GameManager.Instance.player;
        rb = GameManager.Instance.player.GetComponent<Rigidbody>();
        constForce = transform.GetComponentInParent<ConstantForce>();

        if (CarManager.Instance.currentCar == CarManager.PlayerCar.FlipFlop)
            EnableFlipFlop();
    }

    void UpSwipe()
    {
        if (!GameManager.Instance.pause || !PlayerPrefs.HasKey("EndTutorial"))
            EnableJump();
    }

    public void EnableJump()
    {

        // useJump blocks a second jump while one is running. The FlipFlop car sets it at Start, so
        // EnableJump always returns early for that car.
        if (GameManager.Instance.useJump || !GameManager.Instance.UseJump())
            return;

        player.boostInput = 3.5f;
        trampline.SetActive(true);

        GameManager.Instance.useJump = true;

        Invoke("DisableJump", timeEnabled);

        Debug.Log("Use jump");

        constForce.force = new Vector3(0f, -10000, 0f);
    }

    public void EnableFlipFlop()
    {
        GameManager.Instance.useJump = true;
    }

    void FixedUpdate()
    {
        // The exact value 3.5 marks an active jump, so no other boost setting may use it.
        if (player.boostInput == 3.5f)
        {
            constForce.force = new Vector3(0f, -10000, 0f);
            rb.angularVelocity = new Vector3(0f, rb.angularVelocity.y, 0f);
        }
            
    }

    void DisableJump()
    {
        player.boostInput = 1f;

        GameManager.Instance.useJump = false;
        trampline.SetActive(false);

        constForce.force = new Vector3(0f, 0f, 0f);
    }
}
