// Stand-in for the SENBDL image effects package (not its code): the shared main cube whose glow colour
// the game's SENBDLGlowingOrbitingCube follows. The main cube is a component that holds its colour and, when
// it wakes, becomes SENBDLGlobal.mainCube.
using UnityEngine;

public static class SENBDLGlobal
{
    public static SENBDLMainCube mainCube;
}

public class SENBDLMainCube : MonoBehaviour
{
    public Color glowColor = Color.white;

    void Awake()
    {
        SENBDLGlobal.mainCube = this;
    }
}
