/*
 * Holds two pose blends, def and open, that drive the same right and left HandPoser. Start wires
 * those references in and calls def for each hand twice: the first call zeroes the weight and the
 * second starts the blend.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class HandPoserSwitch : MonoBehaviour
{
    public HandPoser right, left;

    public TargetPoser def, open;

    void Start ()
    {
        def.right = right;
        def.left = left;
        open.right = right;
        open.left = left;
        def.R("def", 3f);
        def.L("def", 3f);
        def.R("def", 3f);
        def.L("def", 3f);
    }

    void Update ()
    {
	
	}

    [System.Serializable]
    public class TargetPoser
    {
        [HideInInspector]
        public HandPoser right, left;
        public Transform rightTarget, leftTarget;

        int[] k = new int[2];
        string[] lastNameTrick = new string[] { "", "" };

        public void R(string nameTrick, float s)
        {
            // Index 0 tracks the right hand and index 1 the left. A new pose name resets the flag,
            // so the weight drops to zero for one call before blending in again. With s = 3 at 60
            // fps, each later call moves the weight 5% of the way to 1.
            if (lastNameTrick[0] != nameTrick)
                if (k[0] == 1)
                    k[0] = 0;

            lastNameTrick[0] = nameTrick;

            if (k[0] == 0)
            {
                right.weight = 0;
                k[0] = 1;
            }
            else
            {
                right.poseRoot = rightTarget;
                right.weight = Mathf.Lerp(right.weight, 1, s * Time.deltaTime);
            }
            
        }

        public void L(string nameTrick, float s)
        {
            if (lastNameTrick[1] != nameTrick)
                if (k[1] == 1)
                    k[1] = 0;

            lastNameTrick[1] = nameTrick;

            if (k[1] == 0)
            {
                left.weight = 0;
                k[1] = 1;
            }
            else
            {
                left.poseRoot = leftTarget;
                left.weight = Mathf.Lerp(left.weight, 1, s * Time.deltaTime);
             }
            
        }

        public void NullB()
        {
            // Clearing the names makes the next R or L call count as a new pose, so the blend
            // restarts from zero.
            lastNameTrick[0] = "";
            lastNameTrick[1] = "";
        }
    }
}
