/*
 * Spawns the selected car at a fixed start position and heading, then holds that heading for the
 * first physics steps.
 */
using UnityEngine;

public class InitPlayerCar : MonoBehaviour {

    public GameObject[] playerCars;
    Rigidbody rb;
    int count;

    void Awake()
    {
        if (!PlayerPrefs.HasKey("EndTutorial"))
        {
            // During the tutorial the current car is forced to Audi_R8 in both managers.
            CarManager.Instance.currentCar = CarManager.PlayerCar.Audi_R8;
            GameManager.Instance.currentPlayerCar = CarManager.PlayerCar.Audi_R8;
        }
        // The prefab array order must follow the PlayerCar enum.
        rb = Instantiate(playerCars[(int)CarManager.Instance.currentCar]).GetComponent<Rigidbody>();
        rb.transform.rotation = Quaternion.Euler(0, 180, 0);
        rb.transform.position = new Vector3(3.61f, 1f, 71.41f);
        Debug.Log("Instiate player car" + CarManager.Instance.currentCar.ToString());
    }

    void FixedUpdate()
    {
        // For the first 100 fixed steps, spin is cancelled and the 180 degree heading is restored.
        if (count < 100)
        {
            rb.angularVelocity = new Vector3(0,0,0);
            rb.transform.rotation = Quaternion.Euler(0, 180, 0);
            count++;
        }
    }
}
