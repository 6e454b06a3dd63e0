/*
 * Declares a private array of trafic and an empty Start method.
 */
using UnityEngine;

public class SetPlayerOnTraffic : MonoBehaviour
{
    trafic[] car;

	void Start ()
    {


        
        
    }

    
}
