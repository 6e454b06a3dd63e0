/*
 * Keeps an inspector array of body textures alive across scene loads.
 */
using UnityEngine;

public class StoreBodyTexture : MonoBehaviour
{
    public Texture2D[] textureBody;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
