// Stand-in for the rest of UnityEngine that the scripts touch: audio, animation, lights, particles,
// rendering objects, device and screen info, input, Debug, Application and WWW. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        /// <summary>
        /// The context object is dropped, while Unity uses it to point at that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
    }

    public static class Application
    {
        static string _bundleIdentifier;
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested;

        /// <summary>
        /// Always true here, while Unity gives false in edit mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string bundleIdentifier
        {
            get { return _bundleIdentifier ?? Environment.GetEnvironmentVariable("GAME_BUNDLE_ID") ?? "com.example.flightgame"; }
            set { _bundleIdentifier = value; }
        }

        /// <summary>
        /// Prints and records the URL instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("OpenURL: " + url);
            openedUrls.Add(url);
        }

        /// <summary>
        /// Only raises a flag, while Unity closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }

        static Application() { Host.OnReset += () => { openedUrls.Clear(); quitRequested = false; _bundleIdentifier = null; }; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition, acceleration;
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static Input() { Host.OnReset += () => { mousePosition = acceleration = Vector3.zero; keysUp.Clear(); }; }

        /// <summary>
        /// True for any key placed in keysUp until a reset clears the set, unlike Unity, where it
        /// holds only in the frame the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        static Screen() { Host.OnReset += () => { width = 1920; height = 1080; sleepTimeout = SleepTimeout.SystemSetting; }; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        static string _id;
        public static bool supportsImageEffects { get { return true; } } // as Unity on every device it runs on
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_id == null)
                    using (SHA1 sha = SHA1.Create())
                        _id = Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
                return _id;
            }
        }
    }

    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f, m_Pitch = 1f;
        [SerializeField] bool m_Mute, m_Loop, m_PlayOnAwake = true;
        bool playing, paused;
        float startedAt;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }

        // Playing from Play until Stop, or until a clip of known length has run out (real time).
        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (m_Clip == null || m_Loop || m_Clip.length <= 0f || m_Pitch == 0f) return true;
                return Time.unscaledTime - startedAt < m_Clip.length / Mathf.Abs(m_Pitch);
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            playing = true;
            paused = false;
            startedAt = Time.unscaledTime;
        }
        public void Stop() { playing = paused = false; }
        public void Pause() { paused = playing; }
        /// <summary>
        /// Plays nothing and ignores both arguments, unlike Unity, which plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        void OnEnable() { if (m_PlayOnAwake && m_Clip != null) Play(); }
        void OnDisable() { Stop(); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public struct AnimatorStateInfo { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            return so;
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public sealed class Light : Behaviour
    {
        [SerializeField] float m_Intensity = 1f;
        [SerializeField] Color m_Color = Color.white;

        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class ParticleSystem : Component
    {
        public float duration = 5f;
        bool playing = true;
        float startedAt = Time.time;

        public bool isPlaying { get { return playing && Time.time < startedAt + duration; } }

        public void Play(bool withChildren = true)
        {
            playing = true;
            startedAt = Time.time;
            if (withChildren) foreach (ParticleSystem p in Children()) if (p != this) p.Play(false);
        }
        public void Stop(bool withChildren = true)
        {
            playing = false;
            if (withChildren) foreach (ParticleSystem p in Children()) if (p != this) p.Stop(false);
        }

        // Alive for its duration after it started (on creation, as play-on-awake, or by Play).
        public bool IsAlive(bool withChildren = true)
        {
            if (isPlaying) return true;
            if (withChildren) foreach (ParticleSystem p in Children()) if (p != this && p.isPlaying) return true;
            return false;
        }

        ParticleSystem[] Children() { return gameObject.GetComponentsInChildren<ParticleSystem>(true); }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always null, unlike Unity, which returns a shader of that name when one is available.
        /// </summary>
        public static Shader Find(string name) { return null; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public HideFlags hideFlags;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; }
        /// <summary>
        /// Stores nothing, unlike Unity, which keeps the value on the material.
        /// </summary>
        public void SetFloat(string name, float value) { }
        public void SetColor(string name, Color value) { }
        public void SetVector(string name, Vector4 value) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Sprite : Object { }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing into dest, unlike Unity, which renders source into it.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        string _text = "", _error;
        byte[] _bytes = new byte[0];

        public string url { get; }
        public bool isDone { get { return done; } }
        public string text { get { return done ? _text : ""; } }
        public string error { get { return done ? _error : null; } }
        /// <summary>
        /// Only 0 or 1, unlike Unity, which reports download progress between them.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }

        // A real GET in the background; done when it answered or failed.
        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await client.GetAsync(url))
                    {
                        _bytes = await response.Content.ReadAsByteArrayAsync();
                        _text = Encoding.UTF8.GetString(_bytes);
                        if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception ex) { _error = ex.Message; }
                finally { done = true; }
            });
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
        public string oldName { get; }
    }
}
