/*
 * Moves this object every frame, in the editor as well, to the point picked by
 * ReflectionProbePosition. The choices are the parent's position, that position dropped to y = 0
 * or mirrored in y, or the SetPlayerOnTraffic object's position. Start overwrites both transform
 * fields, so inspector values are replaced.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RealtimeCubeMapPosUpdate : MonoBehaviour {

    public enum Position {
        CamPos,
        CamXZ_GroundY,
        YFlippedCamPos,
        CarPos
    }

    public Position ReflectionProbePosition;

    public Transform mainCamPos;

    public Transform carPos;


    // Use this for initialization
    void Start() {
        SetPlayerOnTraffic playerCar;
        playerCar=(SetPlayerOnTraffic)FindObjectOfType(typeof(SetPlayerOnTraffic));
        carPos=playerCar.transform;
        mainCamPos=transform.parent.transform;
    }

    // Update is called once per frame
    void Update() {



        Vector3 CamPos;
        CamPos = mainCamPos.position;
        Vector3 FinalPos;
        FinalPos = CamPos;

        switch (ReflectionProbePosition) {
            case Position.CamPos:

                FinalPos = CamPos;

                break;

            case Position.CamXZ_GroundY:
                FinalPos = CamPos;
                FinalPos.y = 0;
                break;

            case Position.YFlippedCamPos:
                FinalPos = CamPos;
                // Mirrors across y = 0: a camera at height 5 gives -5.
                FinalPos.y = -FinalPos.y;
                break;

            case Position.CarPos:

                FinalPos = carPos.position;

                break;
        }

        transform.position = FinalPos;

    }
}
