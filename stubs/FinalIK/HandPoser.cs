// Stand-in for the Final IK asset (not its code): the hand poser, which bends a hand's fingers to match a
// target hand (poseRoot) as much as its weight says. The stand-in holds the two values the game sets
// (HandPoserSwitch); it poses nothing.
namespace RootMotion.FinalIK
{
    public class HandPoser : UnityEngine.MonoBehaviour
    {
        /// <summary>0 (the hand's own pose) .. 1 (poseRoot's pose).</summary>
        public float weight;
        public UnityEngine.Transform poseRoot;
    }
}
