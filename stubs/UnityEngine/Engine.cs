// Stand-in for Unity's input, settings, assets, audio and screen services (a plain stand-in: no
// rendering, no sound). Input holds the keys and mouse that the start or a test sets; PlayerPrefs
// live in memory and in a file when the start names one; sprites, clips and textures are blank
// placeholders; AudioSource keeps its state; ScreenCapture writes a blank PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Tab, Return, Escape, J, K, M, Z, KeypadEnter, LeftControl, Mouse0 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// No touch input is ever reported: touchCount is always 0 and touches is empty, where
        /// Unity fills both on touch devices.
        /// </summary>
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);

        /// <summary>Stand-in only: presses or releases a key (KeyCode.Mouse0 for the mouse) from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    /// <summary>
    /// Unity keeps PlayerPrefs in platform storage and writes them on Save or quit; here the whole
    /// set is rewritten to FilePath on every Set.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Stand-in only: the file the settings are kept in; they are read from it now.</summary>
        public static string FilePath
        {
            get => file;
            set
            {
                file = value;
                values.Clear();
                if (file != null && File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                    {
                        values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                    }
                }
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
            }
        }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        /// <summary>
        /// Does nothing, unlike Unity, which shifts the named texture on the material.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) { }
    }
    public class Texture2D : Object { }
    public class AudioClip : Object { }

    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        /// <summary>Stand-in only: the one-shot clips played so far.</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        public void Play() { isPlaying = true; isPaused = false; }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
        /// <summary>
        /// volumeScale is ignored; the clip is only added to OneShots.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => OneShots.Add(clip);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns any Camera found, ignoring the MainCamera tag that Unity's Camera.main looks
        /// for.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        /// <summary>Screen and world coordinates are the same here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D Current { get; private set; }
        /// <summary>
        /// hotspot and cursorMode are ignored; only the texture is kept in Current.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Current = texture;
    }

    public static class ScreenCapture
    {
        static readonly byte[] blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, blankPng);
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        /// <summary>
        /// Does nothing here; Unity recomputes canvas layout.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        [field: SerializeField] public float alpha { get; set; } = 1f;
        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public bool blocksRaycasts { get; set; } = true;
    }
}
