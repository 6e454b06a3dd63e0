/*
 * Pulses the cube's emission and light at a random speed and phase, in a color opposite to the
 * main cube's glow.
 */
using UnityEngine;

public class SENBDLGlowingOrbitingCube : MonoBehaviour {

    private float pulseSpeed;
    private float phase;

    private Vector3 Vec3(float x) {
        return new Vector3(x, x, x);
    }

    void Start() {
        transform.localScale = Vec3(1.5f);

        pulseSpeed = Random.Range(4f, 8f);
        phase = Random.Range(0, 2 * Mathf.PI);
    }

    void Update() {
        Color c = SENBDLGlobal.mainCube.glowColor;
        c.r = 1 - c.r;
        c.g = 1 - c.g;
        c.b = 1 - c.b;
        c = Color.Lerp(c, Color.white, 0.1f);

        // The base runs from 0.02 to 1, so the squared factor dims the color from 1 down to
        // 0.0004.
        c *= Mathf.Pow(Mathf.Sin(Time.time * pulseSpeed + phase) * 0.49f + 0.51f, 2);
        GetComponent<Renderer>().material.SetColor("_EmissionColor", c);
        GetComponent<Light>().color = c;
    }
}
