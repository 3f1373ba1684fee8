// Stand-in for UnityEngine.Events (UnityAction, UnityEvent) and for the editor's UnityEventTools,
// with which the host wires inspector ("persistent") listeners when it builds a scene.
// Persistent calls live in a serialized list (Instantiate copies them and re-points their target at
// the clone); listeners added at run time live in a [NonSerialized] list (a clone starts without).
// Invoke runs the persistent calls first, then the run-time listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>An inspector-wired call: a method, by name, on an object, with an optional fixed argument.</summary>
    [Serializable]
    internal sealed class PersistentCall
    {
        /// <summary>
        /// Unity's argument modes also include Object and Float; this stub offers only these five.
        /// </summary>
        public enum Mode { EventArgument, Void, Int, String, Bool }

        public Object target;
        public string methodName;
        public Mode mode;
        public int intArgument;
        public string stringArgument;
        public bool boolArgument;

        /// <summary>
        /// Unity keeps a call state on each persistent call (Off, EditorAndRuntime, RuntimeOnly);
        /// there is none here, so every persistent call runs whenever its target is alive.
        /// </summary>
        internal void Invoke(object[] eventArgs)
        {
            if (!target) return;
            object[] args = mode switch
            {
                Mode.Int => new object[] { intArgument },
                Mode.String => new object[] { stringArgument },
                Mode.Bool => new object[] { boolArgument },
                Mode.Void => new object[0],
                _ => eventArgs
            };
            var method = FindMethod(target.GetType(), methodName, args);
            if (method == null)
            {
                Debug.LogError($"UnityEvent: no method {methodName} with {args.Length} argument(s) on {target}");
                return;
            }
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == args.Length && ps.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok))
                        return m;
                }
            return null;
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners() => listeners.Clear();

        internal void AddPersistent(Delegate call, PersistentCall.Mode mode, Action<PersistentCall> setArgument = null)
        {
            if (!(call.Target is Object target))
                throw new ArgumentException("A persistent listener's target must be a UnityEngine.Object");
            var entry = new PersistentCall { target = target, methodName = call.Method.Name, mode = mode };
            setArgument?.Invoke(entry);
            persistentCalls.Add(entry);
        }

        protected void InvokeAll(object[] args, Action<Delegate> callListener)
        {
            foreach (var call in persistentCalls.ToList()) call.Invoke(args);
            foreach (var listener in listeners.ToList()) callListener(listener);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() => InvokeAll(new object[0], d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Unity's UnityEvent&lt;T0&gt; and UnityEvent&lt;T0, T1, T2&gt; also have RemoveListener;
        /// here only UnityEvent does, so a run-time listener on these goes only through
        /// RemoveAllListeners.
        /// </summary>
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0));
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => listeners.Add(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) =>
            InvokeAll(new object[] { arg0, arg1, arg2 }, d => ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2));
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    /// <summary>For the host: wires listeners the way the inspector does, so they survive Instantiate.</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent e, UnityAction call) => e.AddPersistent(call, PersistentCall.Mode.Void);

        public static void AddPersistentListener<T0>(UnityEvent<T0> e, UnityAction<T0> call) => e.AddPersistent(call, PersistentCall.Mode.EventArgument);

        public static void AddVoidPersistentListener(UnityEventBase e, UnityAction call) => e.AddPersistent(call, PersistentCall.Mode.Void);

        public static void AddIntPersistentListener(UnityEventBase e, UnityAction<int> call, int argument) =>
            e.AddPersistent(call, PersistentCall.Mode.Int, p => p.intArgument = argument);

        public static void AddStringPersistentListener(UnityEventBase e, UnityAction<string> call, string argument) =>
            e.AddPersistent(call, PersistentCall.Mode.String, p => p.stringArgument = argument);

        public static void AddBoolPersistentListener(UnityEventBase e, UnityAction<bool> call, bool argument) =>
            e.AddPersistent(call, PersistentCall.Mode.Bool, p => p.boolArgument = argument);
    }
}
