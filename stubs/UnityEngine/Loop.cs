// Stand-in for Unity's player loop: message calls, the start pass, updates, Invoke, destroy at the
// end of the frame, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Loop
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> startQueue = new List<Behaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static float fixedAccumulator;
        internal static List<GameObject> building;

        /// <summary>Runs build with the objects it makes held inactive, then wakes them, as a scene load does.</summary>
        internal static void Build(Action build)
        {
            List<GameObject> outer = building, made = building = new List<GameObject>();
            try { build(); }
            finally { building = outer; }
            foreach (GameObject g in made) g.building = false;
            foreach (GameObject g in made)
                if (g.transform.parent == null || !made.Contains(g.transform.parent.gameObject)) Propagate(g, false);
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed).ToList();
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message by name, with its argument when it takes one; logs what it throws.</summary>
        internal static object Call(Component target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null || target.destroyed) return null;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (name == "Start" && result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
                return result;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
                return null;
            }
        }

        internal static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.isActiveAndEnabled) Call(b, name, arg);
        }

        internal static void Wake(Behaviour b)
        {
            if (b.destroyed || b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.on && b.go.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            Call(b, "OnEnable");
            if (!b.started && !b.queued && !b.destroyed)
            {
                b.queued = true;
                startQueue.Add(b);
            }
        }

        /// <summary>Sends the activation messages after go's activeInHierarchy changed from was.</summary>
        internal static void Propagate(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was) return;
            if (now)
            {
                foreach (GameObject g in go.Tree(false).ToList())
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    {
                        if (!g.activeInHierarchy) break;
                        if (!b.awoken) Wake(b);
                        else if (b.on && !b.destroyed) Enable(b);
                    }
                return;
            }
            foreach (GameObject g in Below(go))
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    Coroutines.Stop(b as MonoBehaviour, c => true);
                    if (b.awoken && b.on) Call(b, "OnDisable");
                }
        }

        /// <summary>go and those below it that were active with it.</summary>
        static List<GameObject> Below(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                list.AddRange(list[i].transform.children.Select(c => c.gameObject).Where(g => g.selfActive));
            return list;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = AllBelow(go);
                var active = new HashSet<GameObject>(all.Where(g => g.activeInHierarchy));
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToList()) Remove(c, active.Contains(g));
                foreach (GameObject g in all) { g.destroyed = true; objects.Remove(g); }
                go.transform.DetachFromParent();
                return;
            }
            if (obj is Component comp && !(comp is Transform))
            {
                Remove(comp, comp.go.activeInHierarchy);
                comp.go.components.Remove(comp);
                return;
            }
            // A Transform is only marked destroyed here, as is any Object that is neither a
            // GameObject nor another component. Unity refuses to destroy a Transform and logs an
            // error instead.
            obj.destroyed = true;
        }

        static List<GameObject> AllBelow(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(c => c.gameObject));
            return list;
        }

        static void Remove(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (active && b.awoken && b.on) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
                Coroutines.Stop(b as MonoBehaviour, x => true);
                invokes.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }

        static List<MonoBehaviour> Running()
        {
            return ActiveComponents().OfType<MonoBehaviour>().Where(b => b.on && b.started).ToList();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Running())
                if (b.isActiveAndEnabled) Call(b, message);
        }

        internal static void StartPass()
        {
            for (int i = 0; i < startQueue.Count; i++)
            {
                Behaviour b = startQueue[i];
                b.queued = false;
                if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                Call(b, "Start");
            }
            startQueue.RemoveAll(b => !b.queued);
        }

        /// <summary>One frame of dt seconds of real time.</summary>
        internal static void Frame(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            StartPass();

            // Unity caps a frame's deltaTime at Time.maximumDeltaTime, a third of a second by
            // default, and so limits the fixed steps per frame. There is no cap here: Step(1f)
            // runs about 1 / 0.02 = 50 FixedUpdate passes, give or take float rounding.
            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;

            Each("Update");
            foreach (Invocation inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.rate > 0f) inv.at += inv.rate; else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
            Coroutines.Resume();
            Each("LateUpdate");

            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                if (d.obj) DestroyNow(d.obj);
            }
            SceneManagement.SceneManager.EndOfFrame();
        }

        internal static void Clear()
        {
            // Everything is marked destroyed without OnDisable or OnDestroy. Unity sends both to
            // live behaviours when the player quits.
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            startQueue.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Coroutines.running.Clear();
            building = null;
            fixedAccumulator = 0f;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            string typeName = routine.GetType().Name;
            var c = new Coroutine { owner = owner, name = name ?? (typeName.StartsWith("<") ? typeName.Substring(1, typeName.IndexOf('>') - 1) : typeName) };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            if (ReferenceEquals(owner, null)) return;
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                c.done = true;
                running.Remove(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case null: return Time.frameCount > c.frame;
                case WaitForSeconds _: return Time.time >= c.until;
                case Coroutine inner: return inner.done;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
                // Any other yielded object waits one frame here. Unity resumes WaitForEndOfFrame
                // at the end of the same frame and WaitForFixedUpdate after the next physics step.
                default: return Time.frameCount > c.frame;
            }
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; c.stack.Clear(); }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; running.Remove(c); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.frame = Time.frameCount;
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
        }

        internal static void Resume()
        {
            foreach (Coroutine c in running.ToList())
                if (!c.done && c.owner && Ready(c)) Advance(c);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledTime, unscaledDeltaTime;
        public static float timeScale = 1f, fixedDeltaTime = 0.02f;
        public static int frameCount;
    }
}
