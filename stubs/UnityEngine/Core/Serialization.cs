// Stand-in for the Unity engine (not Unity's code): what the serializer gives a new component
// (FillDefaults) and what Instantiate copies (Cloner).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

        static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>The fields that Unity would serialize on this type (all fields for the engine's own components).</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (sFields.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(kFields))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (IsEngine(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            return sFields[type] = list.ToArray();
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t.IsSerializable && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>null strings become "", null arrays and lists empty, null [Serializable] class fields new instances.</summary>
        internal static void FillDefaults(object target, int depth = 0)
        {
            // Nested serializable classes are filled down to eight levels in this stub; Unity's
            // serializer stops at ten.
            if (target == null || depth > 7) return;
            Type type = target.GetType();
            foreach (FieldInfo f in Fields(type))
            {
                if (IsEngine(f.DeclaringType)) continue;
                Type ft = f.FieldType;
                object value = f.GetValue(target);
                if (value == null)
                {
                    if (ft == typeof(string)) value = "";
                    else if (ft.IsArray && ft.GetArrayRank() == 1) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (IsSerializableClass(ft)) value = Activator.CreateInstance(ft, true);
                    else continue;
                    f.SetValue(target, value);
                }
                if (IsSerializableClass(ft)) FillDefaults(value, depth + 1);
                else if (value is Array arr && arr.Rank == 1 && IsSerializableClass(ft.GetElementType()))
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (arr.GetValue(i) == null) arr.SetValue(Activator.CreateInstance(ft.GetElementType(), true), i);
                        FillDefaults(arr.GetValue(i), depth + 1);
                    }
            }
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                var soMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance) { { original, copy } };
                CopyFields(original, copy, soMap);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject clone = CloneObject(source, map, pairs);
            clone.name = source.name + "(Clone)";
            clone.mIsAsset = false;
            clone.mKeepOnLoad = false;
            foreach (var p in pairs) CopyFields(p.from, p.to, map);

            // place it: the pose of the template, then the given one
            Transform t = clone.transform;
            Transform src = source.transform;
            t.localPosition = src.localPosition; t.localRotation = src.localRotation; t.localScale = src.localScale;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }

            if (clone.activeInHierarchy)
                foreach (var p in pairs)
                    if (p.to is MonoBehaviour mb) Player.ComponentAdded(mb);
            object result = original is GameObject ? clone : map[original];
            return (Object)result;
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name, source.transform is RectTransform);
            map[source] = go;
            go.tag = source.tag; go.layer = source.layer; go.mActiveSelf = source.mActiveSelf;
            map[source.transform] = go.transform;
            pairs.Add((source.transform, go.transform));
            foreach (Component c in source.mComponents)
            {
                if (c is Transform || !Object.IsAlive(c)) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.mGameObject = go;
                go.mComponents.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.mChildren)
            {
                GameObject childCopy = CloneObject(child.gameObject, map, pairs);
                childCopy.transform.mParent = go.transform;
                go.transform.mChildren.Add(childCopy.transform);
            }
            return go;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields.Fields(from.GetType()))
            {
                f.SetValue(to, Copy(f.GetValue(from), map, 0));
            }
            if (from is Behaviour b) ((Behaviour)to).mEnabled = b.mEnabled;
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array arr:
                    var newArr = (Array)arr.Clone();
                    for (int i = 0; i < arr.Length; i++) newArr.SetValue(Copy(arr.GetValue(i), map, depth + 1), i);
                    return newArr;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Copy(item, map, depth + 1));
                    return newList;
                // A delegate field is set to null in the copy, while Unity leaves a field it
                // doesn't serialize with whatever the new object's initializer gave it.
                case Delegate _: return null;
            }
            Type t = value.GetType();
            // Past eight levels the value is returned as it is, so the copy shares that reference
            // with the original rather than getting its own.
            if (t.IsPrimitive || t.IsEnum || depth > 7) return value;
            // A public field whose type Unity doesn't serialize, such as a Dictionary, is set to
            // null in the copy; Unity leaves that field as the new object's initializer set it.
            if (!t.IsSerializable && !(value is ICloneByEngine)) return t.IsValueType ? value : null;
            object copy = t.IsValueType ? value : Activator.CreateInstance(t, true);
            foreach (FieldInfo f in SerializedFields.Fields(t))
                f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
            if (value is ICloneByEngine c) c.AfterCopy(copy, map);
            return copy;
        }
    }

    /// <summary>An engine value (UnityEvent) that Instantiate copies, remapping its targets into the copy.</summary>
    internal interface ICloneByEngine { void AfterCopy(object copy, Dictionary<Object, Object> map); }
}
