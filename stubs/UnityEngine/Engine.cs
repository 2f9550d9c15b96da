// Stand-in for Unity's scenes, async loads and PlayerPrefs, and the small host API that plays
// Unity's part: the build list, frames, pointer events and a reset between tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>The file Save writes and a new run reads: env PLAYERPREFS_PATH, or playerprefs.txt in the temp folder.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(Path.GetTempPath(), "playerprefs.txt");

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }

        public static void Save()
        {
            File.WriteAllLines(path, values.Select(p => string.Join("\t", p.Value switch { int _ => "i", float _ => "f", _ => "s" },
                Uri.EscapeDataString(p.Key), Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
        }

        /// <summary>Reads the saved file back, as a new run of the game does.</summary>
        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
            {
                string v = Uri.UnescapeDataString(f[2]);
                values[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                    : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }

        static PlayerPrefs() { Load(); }
    }

    /// <summary>
    /// The host's side of the engine (stand-in only): fill the build list, load the first scene,
    /// run frames, send pointer events, reset everything between tests.
    /// </summary>
    public static class Host
    {
        /// <summary>Raised by Reset, for stand-ins that keep static state.</summary>
        public static event Action OnReset;

        /// <summary>Adds a scene to the build list; build makes its objects, as loading its scene file would.</summary>
        public static void AddScene(string name, Action build) { SceneManager.buildList.Add((name, build)); }

        /// <summary>Makes objects as a scene file would: their fields are set before any Awake.</summary>
        public static void Build(Action build) { Loop.Build(build); }

        /// <summary>Loads scene 0 as the player starts: no OnLevelWasLoaded for it.</summary>
        public static void LoadFirstScene() { SceneManager.Load(0, false); }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Step(float dt = 1f / 60f) { Loop.Frame(dt); }

        /// <summary>Runs frames of dt for the given real time, or until Application.Quit.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0f; t < seconds - dt / 2f && !Application.quitRequested; t += dt) Loop.Frame(dt);
        }

        /// <summary>Marks an object as an asset (a prefab): outside the scene, never active, kept over loads.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            Loop.Propagate(go, true);
            return go;
        }

        public static void Click(GameObject go) { Click(go, Vector2.zero); }
        public static void Click(GameObject go, Vector2 position)
        {
            var data = new PointerEventData { position = position, pressPosition = position };
            PointerDispatch.Send<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d));
            PointerDispatch.Send<IPointerUpHandler>(go, data, (h, d) => h.OnPointerUp(d));
            PointerDispatch.Send<IPointerClickHandler>(go, data, (h, d) => h.OnPointerClick(d));
        }
        /// <summary>Presses on go: pointer down, then begin drag, as a touch that will move does.</summary>
        public static void PointerDown(GameObject go, Vector2 position)
        {
            pressed = last = position;
            var data = new PointerEventData { position = position, pressPosition = position };
            PointerDispatch.Send<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d));
            PointerDispatch.Send<IBeginDragHandler>(go, data, (h, d) => h.OnBeginDrag(d));
        }
        public static void Drag(GameObject go, Vector2 position)
        {
            var data = new PointerEventData { position = position, pressPosition = pressed, delta = position - last, dragging = true };
            last = position;
            PointerDispatch.Send<IDragHandler>(go, data, (h, d) => h.OnDrag(d));
        }
        /// <summary>Releases: end drag, then pointer up.</summary>
        public static void PointerUp(GameObject go, Vector2 position)
        {
            var data = new PointerEventData { position = position, pressPosition = pressed, delta = position - last };
            PointerDispatch.Send<IEndDragHandler>(go, data, (h, d) => h.OnEndDrag(d));
            PointerDispatch.Send<IPointerUpHandler>(go, data, (h, d) => h.OnPointerUp(d));
        }
        public static void PointerEnter(GameObject go) { PointerDispatch.Send<IPointerEnterHandler>(go, new PointerEventData(), (h, d) => h.OnPointerEnter(d)); }
        public static void PointerExit(GameObject go) { PointerDispatch.Send<IPointerExitHandler>(go, new PointerEventData(), (h, d) => h.OnPointerExit(d)); }
        static Vector2 pressed, last;

        /// <summary>Ends everything, as closing the game does, and reads PlayerPrefs back from its file.</summary>
        public static void Reset()
        {
            Loop.Clear();
            Physics.Clear();
            SceneManager.buildList.Clear();
            SceneManager.Clear();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Application.quitRequested = false;
            PlayerPrefs.Load();
            OnReset?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static int active = -1, next = -1;
        static AsyncOperation pending;

        public static Scene GetActiveScene() { return active < 0 ? new Scene { buildIndex = -1 } : new Scene { name = buildList[active].name, buildIndex = active }; }

        static int Index(string name)
        {
            int i = buildList.FindIndex(s => s.name == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build list");
            return i;
        }

        public static void LoadScene(string sceneName) { LoadScene(Index(sceneName)); }
        public static void LoadScene(int sceneBuildIndex) { next = sceneBuildIndex; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Index(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = new AsyncOperation { scene = sceneBuildIndex };
            return pending;
        }

        /// <summary>Runs at the end of each frame: a requested load happens, an async one moves on.</summary>
        internal static void EndOfFrame()
        {
            if (next >= 0)
            {
                int index = next;
                next = -1;
                Load(index);
            }
            if (pending == null) return;
            if (pending.progress < 0.9f) pending.progress = Mathf.Min(0.9f, pending.progress + 0.1f);
            else if (pending.allowSceneActivation)
            {
                AsyncOperation op = pending;
                pending = null;
                Load(op.scene);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        /// <summary>Replaces every root but the kept ones and assets with the scene's objects.</summary>
        internal static void Load(int index, bool notify = true)
        {
            foreach (GameObject root in Loop.objects.Where(g => g.transform.parent == null && !g.keep && !g.asset).ToList())
                Loop.DestroyNow(root);
            active = index;
            Loop.Build(buildList[index].build);
            if (notify)
                foreach (MonoBehaviour b in Loop.ActiveComponents().OfType<MonoBehaviour>())
                    if (b.isActiveAndEnabled) Loop.Call(b, "OnLevelWasLoaded", index);
        }

        internal static void Clear()
        {
            active = next = -1;
            pending = null;
        }
    }
}
