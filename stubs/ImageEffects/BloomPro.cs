// Stand-in for the Bloom Pro image effect (not its code): a camera effect that the game only switches on and
// off (QualtyPostEffects). Nothing is drawn.
public class BloomPro : UnityEngine.MonoBehaviour
{
}
