/*
 * Dims a lens flare linearly with its distance from the player, down to zero at 70 units.
 */
using UnityEngine;

public class LensFlareScale : MonoBehaviour {


    public LensFlare _LensFlare;
    public float _value;
    float _dist;
    Transform _player;


    void Start()
    {
        _player = GameManager.Instance.player.transform;
        _LensFlare.fadeSpeed = 500f;
        // An inspector value of 7 becomes 0.5 here, so at 35 units the brightness is 0.25.
        _value = _value / 14f;
    }


    void LateUpdate()
    {
        Vector3 relativePos = transform.position - _player.transform.position;
        _dist = Mathf.Abs(relativePos.magnitude / 70);
        _dist = Mathf.Clamp01(_dist);   
        _LensFlare.brightness = _value * (1 - _dist);
    }
}
