// Stand-in for UnityEngine.Events: UnityAction and UnityEvent, with runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate call) { if (call != null) listeners.Add(call); }
        protected void Remove(Delegate call) { listeners.RemoveAll(d => d.Equals(call)); }
        protected Delegate[] Calls() { return listeners.ToArray(); }

        // A copy for a cloned hierarchy: listeners on cloned objects are bound to their clones.
        internal object Remapped(Dictionary<Object, Object> map)
        {
            // Unity's Instantiate copies only persistent listeners, so a cloned event starts
            // without those added by AddListener. This copy keeps every runtime listener and
            // rebinds those whose target was cloned.
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in listeners)
            {
                if (d.Target is Object target && map.TryGetValue(target, out Object clone))
                    copy.listeners.Add(Delegate.CreateDelegate(d.GetType(), clone, d.Method));
                else
                    copy.listeners.Add(d);
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (Delegate d in Calls()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0); }
    }
}
