// Stand-in for the Unity engine (not Unity's code): the event system's base types, as values (no input module).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>A pointer event's data: Button.OnPointerClick takes one (the host passes null).</summary>
    public class PointerEventData { }
}
