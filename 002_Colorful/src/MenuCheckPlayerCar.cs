/*
 * Sets the game's current player car from an integer cast to the car enum.
 */
using UnityEngine;

public class MenuCheckPlayerCar : MonoBehaviour
{
    public void CheckPlayerCar(int value)
    {
        GameManager.Instance.currentPlayerCar = (CarManager.PlayerCar)value;
    }
}
