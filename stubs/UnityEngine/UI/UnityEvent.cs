// Stand-in for the Unity engine (not Unity's code): UnityEvent with runtime listeners and the persistent
// (scene-wired) calls that Instantiate copies, their targets remapped into the copy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    internal enum PersistentListenerMode { EventDefined, Void, Int, Bool }

    /// <summary>One scene-wired call: a public method on a target, with the event's arguments or one fixed argument.</summary>
    [Serializable]
    internal sealed class PersistentCall
    {
        internal Object target;
        internal string methodName;
        internal PersistentListenerMode mode;
        internal int intArgument;
        internal bool boolArgument;
        [NonSerialized] MethodInfo mMethod;

        internal Type[] Parameters(Type[] eventTypes)
        {
            switch (mode)
            {
                case PersistentListenerMode.EventDefined: return eventTypes;
                case PersistentListenerMode.Void: return Type.EmptyTypes;
                case PersistentListenerMode.Int: return new[] { typeof(int) };
                default: return new[] { typeof(bool) };
            }
        }

        /// <summary>The public instance method of that name with exactly these parameter types (null if none).</summary>
        internal static MethodInfo Find(Type type, string name, Type[] args)
        {
            return type.GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m =>
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != name || m.IsGenericMethodDefinition || ps.Length != args.Length) return false;
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].ParameterType != args[i]) return false;
                return true;
            });
        }

        internal void Invoke(object[] eventArgs, Type[] eventTypes)
        {
            if (!Object.IsAlive(target)) return;
            if (mMethod == null || !mMethod.DeclaringType.IsInstanceOfType(target))
                mMethod = Find(target.GetType(), methodName, Parameters(eventTypes));
            if (mMethod == null) { Debug.LogError("Missing method " + methodName + " on " + target); return; }
            object[] args;
            switch (mode)
            {
                case PersistentListenerMode.EventDefined: args = eventArgs; break;
                case PersistentListenerMode.Void: args = null; break;
                case PersistentListenerMode.Int: args = new object[] { intArgument }; break;
                default: args = new object[] { boolArgument }; break;
            }
            Player.Invoke(mMethod, target, args);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>The types of the event's own arguments.</summary>
        internal abstract Type[] EventTypes { get; }

        /// <summary>Scene wiring (the inspector's list): calls target's public method methodName when invoked, passing
        /// the event's arguments if the method takes them, else nothing. Instantiate copies it, target remapped.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            bool dynamic = EventTypes.Length > 0 && target != null && PersistentCall.Find(target.GetType(), methodName, EventTypes) != null;
            Add(new PersistentCall { target = target, methodName = methodName, mode = dynamic ? PersistentListenerMode.EventDefined : PersistentListenerMode.Void });
        }
        /// <summary>Scene wiring with a fixed int or bool argument, as the inspector's static parameter.</summary>
        public void AddPersistentListener(Object target, string methodName, int argument) { Add(new PersistentCall { target = target, methodName = methodName, mode = PersistentListenerMode.Int, intArgument = argument }); }
        public void AddPersistentListener(Object target, string methodName, bool argument) { Add(new PersistentCall { target = target, methodName = methodName, mode = PersistentListenerMode.Bool, boolArgument = argument }); }

        void Add(PersistentCall call)
        {
            if (!Object.IsAlive(call.target)) throw new ArgumentNullException("target");
            if (PersistentCall.Find(call.target.GetType(), call.methodName, call.Parameters(EventTypes)) == null)
                throw new ArgumentException("No public method " + call.methodName + "(" + string.Join(", ", call.Parameters(EventTypes).Select(t => t.Name)) + ") on " + call.target.GetType().Name);
            m_PersistentCalls.Add(call);
        }

        internal void InvokePersistent(object[] args)
        {
            foreach (PersistentCall p in m_PersistentCalls.ToArray()) p.Invoke(args, EventTypes);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> mCalls = new List<UnityAction>();

        internal override Type[] EventTypes { get { return Type.EmptyTypes; } }
        public void AddListener(UnityAction call) { if (call != null) mCalls.Add(call); }
        /// <summary>The persistent calls first, then the runtime listeners, as in Unity.</summary>
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction call in mCalls.ToArray()) call();
        }
    }

    /// <summary>With an argument: only persistent (scene-wired) calls, which is all its callers add.</summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        internal override Type[] EventTypes { get { return new[] { typeof(T0) }; } }
        public void Invoke(T0 arg0) { InvokePersistent(new object[] { arg0 }); }
    }
}
