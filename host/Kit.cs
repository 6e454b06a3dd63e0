// Helpers that build scene objects from code the way the Unity editor would: objects, components with
// their inspector values, UI elements, wired buttons, prefabs, and blank placeholders for art.
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Kit
    {
        /// <summary>The tag of a plane over buttons: while active it hides from taps its parent and its earlier siblings.</summary>
        public const string Plane = "Plane";

        public static GameObject Go(string name, Transform parent = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (tag != null) go.tag = tag;
            go.SetActive(active);
            return go;
        }

        public static GameObject Go(string name, Transform parent, Vector3 localPosition)
        {
            GameObject go = Go(name, parent);
            go.transform.localPosition = localPosition;
            return go;
        }

        /// <summary>A UI object: its transform is a RectTransform.</summary>
        public static GameObject Ui(string name, Transform parent, bool active = true)
        {
            GameObject go = Go(name, parent, null, active);
            go.AddComponent<RectTransform>();
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> init = null) where T : Component
        {
            T c = go.AddComponent<T>();
            init?.Invoke(c);
            return c;
        }

        public static Text Label(string name, Transform parent, string text = "", bool active = true)
        {
            return Ui(name, parent, active).Add<Text>(t => t.text = text);
        }

        /// <summary>A button wired, as in the inspector, to a public method of target (with one fixed argument if given).</summary>
        public static Button Btn(string name, Transform parent, Object target, string method, object argument = null, bool active = true)
        {
            Button b = Ui(name, parent, active).Add<Button>();
            Wire(b.onClick, target, method, argument);
            return b;
        }

        public static void Wire(UnityEngine.Events.UnityEventBase e, Object target, string method, object argument = null)
        {
            switch (argument)
            {
                case null: e.AddPersistentListener(target, method); break;
                case int i: e.AddPersistentListener(target, method, i); break;
                case bool flag: e.AddPersistentListener(target, method, flag); break;
                default: throw new ArgumentException("argument type " + argument.GetType().Name);
            }
        }

        public static Image Img(string name, Transform parent, bool fill = false)
        {
            return Ui(name, parent).Add<Image>(i => { i.sprite = Sprite; if (fill) { i.type = Image.Type.Filled; i.fillAmount = 0; } });
        }

        public static Slider Sld(string name, Transform parent, float min, float max, float value)
        {
            return Ui(name, parent).Add<Slider>(s => { s.minValue = min; s.maxValue = max; s.value = value; });
        }

        /// <summary>A template that Instantiate copies: built like a scene object, never run itself.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            GameObject go = Player.Asset(new GameObject(name));
            build(go);
            return go;
        }

        // Blank placeholders for art, sound and textures.
        public static readonly Sprite Sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        public static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }
        public static Sprite[] Sprites(int count) { var s = new Sprite[count]; for (int i = 0; i < count; i++) s[i] = Sprite; return s; }
    }
}
