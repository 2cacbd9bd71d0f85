// Stand-in for UnityEngine.Events: UnityEvent with run-time listeners, invoked in order on a snapshot of the list; like Unity, a
// listener whose target object has been destroyed is skipped. Also UnityEditor.Events.UnityEventTools' persistent listeners (the
// inspector's): invoked first, and kept by Instantiate on the clone, retargeted when they point at an object of the clone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>(), persistent = new List<Delegate>();
        public void RemoveAllListeners() => calls.Clear();
        internal void Add(Delegate call) => calls.Add(call);
        internal void Remove(Delegate call) => calls.RemoveAll(c => c.Equals(call));
        internal IEnumerable<Delegate> Live()
        {
            foreach (var call in persistent.Concat(calls).ToArray())
                if (!(call.Target is Object target) || target != null) yield return call;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke()
        {
            foreach (UnityAction call in Live()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Live()) call(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (UnityAction<T0, T1> call in Live()) call(arg0, arg1);
        }
    }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call) => unityEvent.persistent.Add(call);
    }
}
