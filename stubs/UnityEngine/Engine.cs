// Stand-in for the rest of the Unity engine that the scripts call: Time, Input, Application, Screen,
// PlayerPrefs, Camera, Animator, and the drawing and sound types, which keep their values and draw or
// play nothing. The host sets the frame's touches and released keys and stands in for the animation
// controllers with Animator.Play.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameLength = 0.02f;
        public static float timeScale = 1;
        public static float deltaTime { get { return frameLength * timeScale; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        /// <summary>This frame's touches and released keys, set by the host and cleared after the frame.</summary>
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly List<KeyCode> keysUp = new List<KeyCode>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum ThreadPriority { Normal, High }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

        /// <summary>The levels in build order, as the host names them, for LoadLevel by index.</summary>
        public static string[] levels = new string[0];

        /// <summary>The last address opened.</summary>
        public static string openedURL;

        public static void LoadLevel(string name) { FrameLoop.pendingLevel = name; }
        public static void LoadLevel(int index) { LoadLevel(levels[index]); }
        public static void OpenURL(string url) { openedURL = url; }

        internal static void Reset()
        {
            loadedLevelName = string.Empty;
            platform = RuntimePlatform.LinuxPlayer;
            openedURL = null;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static bool fullScreen;
        public static int sleepTimeout = SleepTimeout.SystemSetting;

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }

        internal static void Reset()
        {
            SetResolution(800, 480, false);
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    /// <summary>Kept in memory and in a file beside the running program, which Save writes and a later run reads.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
                            values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Values[key]) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return HasKey(key) ? float.Parse(Values[key], System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    /// <summary>A plain pinhole camera over the Screen size.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, farClipPlane = 1000;

        private Vector3 Direction(Vector3 screen)
        {
            float tan = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (2 * screen.x / Screen.width - 1) * tan * Screen.width / Screen.height;
            float y = (2 * screen.y / Screen.height - 1) * tan;
            return transform.rotation * new Vector3(x, y, 1);
        }

        public Ray ScreenPointToRay(Vector3 screen) { return new Ray(transform.position, Direction(screen)); }

        /// <summary>screen.z is the distance along the camera's view.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen) { return transform.position + Direction(screen) * screen.z; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Keeps its parameters and the state that the host plays in place of the controller asset.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, object> parameters = new Dictionary<string, object>();
        private string state = string.Empty;

        internal override Component Copy()
        {
            Animator a = (Animator)base.Copy();
            a.parameters = new Dictionary<string, object>(parameters);
            return a;
        }

        private T Get<T>(string name) { return parameters.TryGetValue(name, out object v) ? (T)v : default(T); }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }

        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Material
    {
        public Color color = Color.white;
        public Color GetColor(string property) { return color; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component Copy()
        {
            Renderer r = (Renderer)base.Copy();
            r.material = new Material { color = material.color };
            return r;
        }
    }

    public class LineRenderer : Renderer
    {
        private readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class AudioClip : Object
    {
        public bool isReadyToPlay = true;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public static readonly Texture2D whiteTexture = new Texture2D();
    }

    public class RenderTexture : Texture { }

    public enum EventType { Repaint }

    public class Event
    {
        public static Event current = new Event();
        public EventType type = EventType.Repaint;
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect position, Texture texture, Material mat) { }
    }

    public static class Handheld
    {
        /// <summary>How many times the device has vibrated.</summary>
        public static int vibrations;
        public static void Vibrate() { vibrations++; }
    }
}
