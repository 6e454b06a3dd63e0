// Stand-in for the Unity engine (not Unity's code): UnityEvent with runtime listeners and the persistent
// (scene-wired) calls that Instantiate copies, their targets remapped into the copy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum PersistentListenerMode { EventDefined, Void, Object, Int, Float, String, Bool }

    /// <summary>One scene-wired call: a public method on a target, with the event's arguments or one fixed argument.</summary>
    [Serializable]
    internal sealed class PersistentCall
    {
        internal Object target;
        internal string methodName;
        internal PersistentListenerMode mode;
        internal Object objectArgument;
        internal int intArgument;
        internal float floatArgument;
        internal string stringArgument;
        internal bool boolArgument;
        [NonSerialized] MethodInfo mMethod;

        internal Type[] Parameters(Type[] eventTypes)
        {
            switch (mode)
            {
                case PersistentListenerMode.EventDefined: return eventTypes;
                case PersistentListenerMode.Void: return Type.EmptyTypes;
                case PersistentListenerMode.Int: return new[] { typeof(int) };
                case PersistentListenerMode.Float: return new[] { typeof(float) };
                case PersistentListenerMode.String: return new[] { typeof(string) };
                case PersistentListenerMode.Bool: return new[] { typeof(bool) };
                default: return new[] { objectArgument != null ? objectArgument.GetType() : typeof(Object) };
            }
        }

        /// <summary>The public instance method of that name whose parameters take these types (null if none).</summary>
        internal static MethodInfo Find(Type type, string name, Type[] args, bool exact)
        {
            return type.GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m =>
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != name || m.IsGenericMethodDefinition || ps.Length != args.Length) return false;
                for (int i = 0; i < ps.Length; i++)
                    if (exact ? ps[i].ParameterType != args[i] : !ps[i].ParameterType.IsAssignableFrom(args[i])) return false;
                return true;
            });
        }

        internal void Invoke(object[] eventArgs, Type[] eventTypes)
        {
            if (!Object.IsAlive(target)) return;
            if (mMethod == null || !mMethod.DeclaringType.IsInstanceOfType(target))
                mMethod = Find(target.GetType(), methodName, Parameters(eventTypes), mode != PersistentListenerMode.Object);
            if (mMethod == null) { Debug.LogError("Missing method " + methodName + " on " + target); return; }
            object[] args;
            switch (mode)
            {
                case PersistentListenerMode.EventDefined: args = eventArgs; break;
                case PersistentListenerMode.Void: args = null; break;
                case PersistentListenerMode.Int: args = new object[] { intArgument }; break;
                case PersistentListenerMode.Float: args = new object[] { floatArgument }; break;
                case PersistentListenerMode.String: args = new object[] { stringArgument }; break;
                case PersistentListenerMode.Bool: args = new object[] { boolArgument }; break;
                default: args = new object[] { Object.IsAlive(objectArgument) ? objectArgument : null }; break;
            }
            Player.Invoke(mMethod, target, args);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] readonly List<Delegate> mCalls = new List<Delegate>();

        /// <summary>The types of the event's own arguments.</summary>
        internal abstract Type[] EventTypes { get; }

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }
        public Object GetPersistentTarget(int index) { return m_PersistentCalls[index].target; }
        public string GetPersistentMethodName(int index) { return m_PersistentCalls[index].methodName; }
        public void RemoveAllListeners() { mCalls.Clear(); }

        /// <summary>Scene wiring (the inspector's list): calls target's public method methodName when invoked, passing
        /// the event's arguments if the method takes them, else nothing. Instantiate copies it, target remapped.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            bool dynamic = EventTypes.Length > 0 && target != null && PersistentCall.Find(target.GetType(), methodName, EventTypes, true) != null;
            Add(new PersistentCall { target = target, methodName = methodName, mode = dynamic ? PersistentListenerMode.EventDefined : PersistentListenerMode.Void });
        }
        /// <summary>Scene wiring with a fixed argument, as the inspector's static parameter.</summary>
        public void AddPersistentListener(Object target, string methodName, int argument) { Add(new PersistentCall { target = target, methodName = methodName, mode = PersistentListenerMode.Int, intArgument = argument }); }
        public void AddPersistentListener(Object target, string methodName, float argument) { Add(new PersistentCall { target = target, methodName = methodName, mode = PersistentListenerMode.Float, floatArgument = argument }); }
        public void AddPersistentListener(Object target, string methodName, string argument) { Add(new PersistentCall { target = target, methodName = methodName, mode = PersistentListenerMode.String, stringArgument = argument }); }
        public void AddPersistentListener(Object target, string methodName, bool argument) { Add(new PersistentCall { target = target, methodName = methodName, mode = PersistentListenerMode.Bool, boolArgument = argument }); }
        public void AddPersistentListener(Object target, string methodName, Object argument) { Add(new PersistentCall { target = target, methodName = methodName, mode = PersistentListenerMode.Object, objectArgument = argument }); }

        void Add(PersistentCall call)
        {
            if (!Object.IsAlive(call.target)) throw new ArgumentNullException("target");
            if (PersistentCall.Find(call.target.GetType(), call.methodName, call.Parameters(EventTypes), call.mode != PersistentListenerMode.Object) == null)
                throw new ArgumentException("No public method " + call.methodName + "(" + string.Join(", ", call.Parameters(EventTypes).Select(t => t.Name)) + ") on " + call.target.GetType().Name);
            m_PersistentCalls.Add(call);
        }

        internal void AddCall(Delegate call) { if (call != null) mCalls.Add(call); }
        internal void RemoveCall(Delegate call) { mCalls.RemoveAll(c => c.Equals(call)); }

        /// <summary>The persistent calls first, then the runtime listeners, as in Unity.</summary>
        internal void InvokeAll(object[] args, Action<Delegate> runtime)
        {
            foreach (PersistentCall p in m_PersistentCalls.ToArray()) p.Invoke(args, EventTypes);
            foreach (Delegate d in mCalls.ToArray()) runtime(d);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        internal override Type[] EventTypes { get { return Type.EmptyTypes; } }
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { InvokeAll(null, d => ((UnityAction)d)()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        internal override Type[] EventTypes { get { return new[] { typeof(T0) }; } }
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0)); }
    }
}
