// Stand-in for Stan's Assets' plugins (not their code): the singleton pattern that their services and the
// game's scripts reach through Singleton<T>.Instance, as the callers use it: made on first use, as a
// component on an object of its own that survives scene loads.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    sInstance = go.AddComponent<T>();
                }
                return sInstance;
            }
        }
    }
}
