// Stand-in for the Cool Motion Blur image effect (not its code): a camera effect that the game only switches
// on and off (QualtyPostEffects). Nothing is drawn.
public class CoolMotionBlur : UnityEngine.MonoBehaviour
{
}
