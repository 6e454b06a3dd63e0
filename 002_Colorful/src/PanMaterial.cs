/*
 * Scrolls the renderer's main texture offset by Pan units per second.
 */
using UnityEngine;

public class PanMaterial : MonoBehaviour {
    public Vector2 Pan;
    public Renderer renderer;
    private Vector2 uvOffset = Vector2.zero;

    void Start() {
    }

    void LateUpdate() {
        uvOffset += (Pan * Time.deltaTime);
        // Float modulo wraps each axis, e.g. 1.25 becomes 0.25.
        uvOffset.x %= 1f;
        uvOffset.y %= 1f;
        renderer.material.mainTextureOffset = uvOffset;
    }
}
