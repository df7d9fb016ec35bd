// Stand-in for the Unity engine's value types and services: maths, input, time, randomness,
// PlayerPrefs, the camera and 2D picking, sound, particles, animation, textures, Resources, WWW
// and Application. No renderer, audio device or store app is here: what they would show or play
// is kept as state or printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider?.transform; } }
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Physics2D
    {
        // Of the active boxes that hold the origin, the one whose centre is nearest.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // Direction and distance are ignored, unlike Unity, which casts along the direction up
            // to that distance and reports the first collider met. Only boxes containing the
            // origin point count here, and transform rotation and scale play no part in the box's
            // extent.
            BoxCollider2D hit = Object.FindObjectsOfType(typeof(BoxCollider2D)).Cast<BoxCollider2D>()
                .Where(b => Math.Abs(origin.x - b.transform.position.x) <= b.size.x / 2 && Math.Abs(origin.y - b.transform.position.y) <= b.size.y / 2)
                .OrderBy(b => Math.Pow(origin.x - b.transform.position.x, 2) + Math.Pow(origin.y - b.transform.position.y, 2))
                .FirstOrDefault();
            return new RaycastHit2D { collider = hit };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 720 by 1280 and any code can set them, whereas Unity's Screen.width
        /// and height are read-only and give the real window size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    /// <summary>An orthographic camera looking down +z over the whole screen.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return ((Camera[])Object.FindObjectsOfType(typeof(Camera))).FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = new Vector3(0, 0, 1) };
        }
    }

    public enum KeyCode { None, Space, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    /// <summary>The host sets the mouse and presses; a press or release holds for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool mouseDown, mouseUp;
        static KeyCode keyDown;

        /// <summary>
        /// Only button 0 ever reads as down or up, and only one key per frame, unlike Unity, which
        /// tracks every mouse button and each key separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }

        public static void PressMouse() { mouseDown = true; }
        public static void ReleaseMouse() { mouseUp = true; }
        public static void PressKey(KeyCode key) { keyDown = key; }

        internal static void EndFrame() { mouseDown = mouseUp = false; keyDown = KeyCode.None; }
    }

    public static class Time
    {
        /// <summary>
        /// The host sets this field, whereas Unity's deltaTime is read-only and measured by the
        /// engine.
        /// </summary>
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();
        public static void InitState(int seed) { s_Random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * (float)s_Random.NextDouble(); }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return s_Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static void DeleteAll() { s_Values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Application
    {
        internal static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR42mP4//8/AAX+Av4zEpUUAAAAAElFTkSuQmCC");

        // The scene is loaded at the end of the frame.
        public static void LoadLevel(string name) { Engine.sceneToLoad = name; }
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }

        // No renderer here: a blank picture stands for the screen.
        public static void CaptureScreenshot(string filename)
        {
            // The file is written before this returns, whereas Unity writes the screenshot after
            // the frame has rendered.
            File.WriteAllBytes(filename, BlankPng);
            Console.WriteLine("screenshot: " + filename);
        }
    }

    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        // Width and height come from a PNG's header.
        internal static Texture2D FromBytes(string name, byte[] bytes)
        {
            Texture2D texture = new Texture2D { name = name };
            if (bytes.Length >= 24)
            {
                texture.width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
                texture.height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
            }
            return texture;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
    }

    public static class Resources
    {
        static readonly string[] s_Images = { ".png", ".jpg" };

        /// <summary>The file at that path, any extension, under Resources beside the program.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (s_Images.Contains(Path.GetExtension(file).ToLowerInvariant())) return Texture2D.FromBytes(Path.GetFileName(path), File.ReadAllBytes(file));
            return new TextAsset(File.ReadAllText(file));
        }
    }

    /// <summary>
    /// Fetches at once. The environment variable WWW_ROOT, when set, takes the place of the scheme
    /// and host of every http(s) URL: a folder, or a base URL on this machine.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] bytes;
        readonly string url;
        public string error { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            string root = Environment.GetEnvironmentVariable("WWW_ROOT");
            if (!string.IsNullOrEmpty(root)) url = Regex.Replace(url, "^https?://[^/]+", root.TrimEnd('/'));
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://")) bytes = s_Client.GetByteArrayAsync(url).GetAwaiter().GetResult();
                else bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return Texture2D.FromBytes(Path.GetFileName(url), bytes ?? new byte[0]); } }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
        public Texture mainTexture;
        public Material(Shader shader) { name = shader?.name ?? ""; }
    }

    public class Renderer : Component
    {
        Material m_Material;
        // Made on first read.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material(Shader.Find("Default"))); }
            set { m_Material = value; }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>No audio device: a source keeps what it plays until stopped.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// This stays true until Stop, while in Unity it turns false on its own once a non-looping
        /// system has finished.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>A trigger or Play makes the named state current at once.</summary>
    public class Animator : Component
    {
        string m_State = "";
        public bool enabled = true;
        public void Play(string stateName) { m_State = stateName; }
        /// <summary>
        /// The hash is kept as its decimal text, so IsName matches it only against that text; Unity
        /// maps the hash to the state whose name hashes to it.
        /// </summary>
        public void Play(int stateNameHash) { Play(stateNameHash.ToString()); }
        /// <summary>
        /// This does nothing here; in Unity it ends the Animator's recorder playback mode.
        /// </summary>
        public void StopPlayback() { }
        public void SetTrigger(string name) { m_State = name; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = m_State }; }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(new Color(1, 1, 1), 0) };

        // Blends the two keys around t; before the first or past the last, that key's colour.
        public Color Evaluate(float t)
        {
            GradientColorKey[] keys = colorKeys.OrderBy(k => k.time).ToArray();
            if (t <= keys[0].time) return keys[0].color;
            for (int i = 1; i < keys.Length; i++)
            {
                if (t > keys[i].time) continue;
                GradientColorKey a = keys[i - 1], b = keys[i];
                float f = (t - a.time) / (b.time - a.time);
                return new Color(a.color.r + (b.color.r - a.color.r) * f, a.color.g + (b.color.g - a.color.g) * f, a.color.b + (b.color.b - a.color.b) * f, a.color.a + (b.color.a - a.color.a) * f);
            }
            return keys[keys.Length - 1].color;
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Component
    {
        public RenderMode renderMode;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
