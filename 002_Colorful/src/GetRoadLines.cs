/*
 * Holds lane x positions and the index range of reverse lanes for other components to read.
 */
using UnityEngine;

public class GetRoadLines : MonoBehaviour
{

    public float[] positionLineX;
    public int reverseMinLine;
    public int reverseMaxLine;
}
