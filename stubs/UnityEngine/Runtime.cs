// Stand-in for the engine's runtime services (Unity is not rebuilt here): time, input fed by the
// host, screen and camera, logging, application calls, saved preferences in a file, resources,
// and the renderer, particle, line, audio and asset types, with the members the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static float deltaTimeValue;

        /// <summary>Scaled seconds of this frame; in FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime { get { return deltaTimeValue; } }
        public static float time { get { return (float)Engine.time; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        internal static bool held, down, up;
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysPressedOnce = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>The pointer is a mouse here: no touches.</summary>
        public static int touchCount { get { return 0; } }

        /// <summary>
        /// Only the name Fire1 is known here, and it is tied to the pointer. Any other name gives
        /// false, unlike Unity, which throws for a button that the input settings do not define.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && down; }
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && held; }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && up; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

        internal static void SetPointer(Vector2 screen, bool isHeld)
        {
            mousePosition = new Vector3(screen.x, screen.y, 0);
            if (isHeld && !held) down = true;
            if (!isHeld && held) up = true;
            held = isHeld;
        }

        internal static void Press(KeyCode key)
        {
            if (keysHeld.Add(key)) keysPressedOnce.Add(key);
            keysDown.Add(key);
        }

        internal static void Hold(KeyCode key, bool isHeld)
        {
            if (!isHeld) { keysHeld.Remove(key); return; }
            if (keysHeld.Add(key)) keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            down = up = false;
            keysDown.Clear();
            foreach (KeyCode k in keysPressedOnce) keysHeld.Remove(k);
            keysPressedOnce.Clear();
        }

        internal static void Reset()
        {
            held = false;
            EndFrame();
            keysHeld.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>1280 x 720 pixels.</summary>
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    /// <summary>World units are pixels with the origin at the screen's centre.</summary>
    public sealed class Camera
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }

        /// <summary>Drawn in the editor's scene view only: nothing to draw here.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        /// <summary>No browser here: the address is printed and kept.</summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Engine.Print("open url: " + url);
        }

        /// <summary>
        /// Nothing closes here: a flag is set and a line is printed, where Unity shuts the player
        /// down.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Print("application quit");
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// No device vibrates: the call is counted and printed.
        /// </summary>
        public static void Vibrate()
        {
            Engine.VibrateCount++;
            Engine.Print("vibrate");
        }
    }

    /// <summary>Kept in a file so values last between runs: the file the PLAYERPREFS_FILE
    /// environment variable names, else playerprefs.txt in the user's local data folder.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (!string.IsNullOrEmpty(path)) return path;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "archery-game", "playerprefs.txt");
            }
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[0]), text = Unescape(parts[2]);
                if (parts[1] == "int") values[key] = int.Parse(text);
                else values[key] = text;
            }
        }

        internal static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
                sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value is int ? "int" : "string").Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Each Set writes the whole file at once, unlike Unity, which writes on
            // PlayerPrefs.Save or on quitting.
            Save();
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }
    }

    public static class Resources
    {
        /// <summary>What the host registered under that path, else null.</summary>
        public static Object Load(string path)
        {
            return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();

        public void SetPosition(int index, Vector3 position) { points[index] = position; }

        public Vector3 GetPosition(int index) { return points.TryGetValue(index, out Vector3 p) ? p : Vector3.zero; }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        double startedAt;

        /// <summary>Seconds of scaled time a Play lasts.</summary>
        public float duration = 1f;

        public void Play()
        {
            playing = true;
            startedAt = Engine.time;
        }

        public void Stop() { playing = false; }

        /// <summary>
        /// Once duration has passed, a Play counts as over, as for a system that does not loop.
        /// Unity's default system loops and stays playing until it is stopped.
        /// </summary>
        public bool isPlaying { get { return playing && Engine.time - startedAt < duration; } }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            // With no clip, the object's name is recorded and printed, where Unity would play
            // nothing.
            string clipName = clip == null ? gameObject.name : clip.name;
            Engine.SoundsPlayed.Add(clipName);
            Engine.Print("sound: " + clipName);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture2D : Object { }

    public class GUISkin : Object { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts import this namespace and call nothing in it: one scene here.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The scripts import this namespace and call nothing in it.</summary>
    public class EventSystem { }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The scripts import this namespace and call nothing in it.</summary>
    public interface ILocalUser { }
}
