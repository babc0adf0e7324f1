// Stand-in for the Unity engine: cameras, renderers, animators, audio, time, input, screen,
// application, resources and the log. State holders with no output; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>Screen pixels to world units for an orthographic camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Rotation and perspective are ignored, and the z given comes back unchanged, where
            // Unity places the point that far in front of the camera.
            float unitsPerPixel = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unitsPerPixel, p.y + (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class Texture2D : Object
    {
        readonly Color[] pixels;
        public readonly int width, height;
        public FilterMode filterMode;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        /// <summary>
        /// Does nothing here, where Unity uploads the set pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        public void SetTexture(string name, Texture2D value) { textures[name] = value; }
        public Texture2D GetTexture(string name) { Texture2D t; return textures.TryGetValue(name, out t) ? t : null; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        Material own;

        /// <summary>
        /// The first read gives a new empty material, where Unity hands back a copy of the
        /// renderer's shared one.
        /// </summary>
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>The state last played (the stand-in keeps no clips).</summary>
        public string currentState { get; private set; }

        public void Play(string stateName) { currentState = stateName; }
        /// <summary>
        /// The layer and start time are ignored; only the state name is kept.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        float level = 1f;
        bool playing, paused;
        float started, played;

        public float volume { get { return level; } set { level = Math.Max(0f, Math.Min(1f, value)); } }

        /// <summary>
        /// Pitch is not applied: the clip ends after its length in real seconds whatever the pitch,
        /// where Unity plays it faster or slower.
        /// </summary>
        public bool isPlaying { get { return playing && !paused && clip != null && played + Time.realtimeSinceStartup - started < clip.length; } }

        public void Play()
        {
            playing = clip != null;
            paused = false;
            played = 0f;
            started = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = paused = false; }

        public void Pause()
        {
            if (!playing || paused) return;
            paused = true;
            played += Time.realtimeSinceStartup - started;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            started = Time.realtimeSinceStartup;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        /// <summary>
        /// Not smoothed here: it equals deltaTime, which is fixed.
        /// </summary>
        public static float smoothDeltaTime { get { return Engine.deltaTime; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
        public static float realtimeSinceStartup { get { return Engine.realtime; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Touch[] touches { get { return Engine.touches; } }
        public static bool GetButton(string buttonName) { return Engine.held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return Engine.down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return Engine.up.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key.ToString()); }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get { return Engine.screenWidth; } }
        public static int height { get { return Engine.screenHeight; } }
        public static float dpi { get { return Engine.screenDpi; } }
        public static Resolution currentResolution { get { return new Resolution { width = Engine.screenWidth, height = Engine.screenHeight }; } }
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>Android: the phone the game and its Play Games code are made for.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { return Engine.persistentDataPath; } }
        /// <summary>
        /// Unlike Unity, where dataPath is the game's own data folder, this gives the persistent
        /// data path.
        /// </summary>
        public static string dataPath { get { return Engine.persistentDataPath; } }
        public static int targetFrameRate;
        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object found;
            return Engine.resources.TryGetValue(path, out found) ? found : null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Load(path);
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    public enum TextureFormat { RGBA32 }

    public enum FilterMode { Point }
}
