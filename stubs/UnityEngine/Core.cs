// Stand-in for the Unity engine: time, screen, camera, input, logging, PlayerPrefs, Resources,
// JsonUtility, WWW, yield instructions, textures, renderers, sound, animation and 2D colliders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.time; } }
        /// <summary>
        /// Returns game time here, so it follows the simulated loop, whereas Unity's
        /// realtimeSinceStartup counts real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get { return Engine.time; } }
        /// <summary>
        /// Every frame is the fixed 0.02 s step here, whereas Unity's deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.step; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 x 1080 screen here, whereas Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    /// <summary>Orthographic: orthographicSize world units from the middle to the top of the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    // Any camera component on an active MainCamera-tagged object is taken here,
                    // whereas Unity's Camera.main also needs the camera to be enabled.
                    if (c is object) return c;
                }
                return null;
            }
        }

        float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unitsPerPixel + Screen.width / 2f, (p.y - c.y) / unitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    /// <summary>Set by the host: a press lasts one frame for GetMouseButtonDown and until release for GetMouseButton.</summary>
    public static class Input
    {
        internal static Vector3 position;
        internal static bool down, held, overUI;
        internal static int touches;
        internal static KeyCode key;

        public static Vector3 mousePosition { get { return position; } }
        public static int touchCount { get { return touches; } }
        /// <summary>
        /// Only the left button (0) ever reads as pressed here, whereas Unity also tracks buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }

        /// <summary>As the engine: an index past touchCount throws.</summary>
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touches) throw new ArgumentException("Index out of bounds.");
            return new Touch { fingerId = index, position = position };
        }

        public static bool GetKeyDown(KeyCode k) { return key == k && k != KeyCode.None; }

        /// <summary>A press as touch 0, or as the mouse with no touch.</summary>
        internal static void Press(Vector3 at, bool onUI, bool touch = true)
        {
            position = at;
            down = held = true;
            overUI = onUI;
            touches = touch ? 1 : 0;
        }

        internal static void Release() { down = held = overUI = false; touches = 0; }

        internal static void EndFrame()
        {
            down = false;
            key = KeyCode.None;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// Prints the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    /// <summary>A dictionary written through to the file the host names (none: kept in memory only).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Reset(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path))
                : new Dictionary<string, object>();
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            // Each set writes the file at once, whereas Unity's PlayerPrefs writes to disk on Save
            // or on quit.
            if (file != null) File.WriteAllText(file, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && !(v is string) ? Convert.ToInt32(v) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    /// <summary>Returns what the host registered under a path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static void Add(string path, Object asset) { registered[path] = asset; }

        public static Object Load(string path) { return registered.TryGetValue(path, out Object o) ? o : null; }
    }

    /// <summary>Public fields to and from JSON, through Newtonsoft.Json; overwriting replaces lists.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft also writes public properties and skips private [SerializeField] fields,
        /// whereas Unity's JsonUtility writes public and [SerializeField] fields but no properties.
        /// </summary>
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj); }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>A scene load held at 0.9 until allowSceneActivation, then activated at the end of the frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress { get; private set; } = 0.9f;
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;

        internal void Done()
        {
            progress = 1;
            isDone = true;
        }
    }

    /// <summary>A GET done at once, in the constructor: an http URL, or a local file path.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] data;

        public string error { get; }
        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
        public Texture2D texture { get { return data == null ? null : Texture2D.FromImage(data); } }

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) throw new IOException((int)response.StatusCode + " " + response.ReasonPhrase);
                    data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
                else
                {
                    data = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>Nothing is held once the constructor has read the answer.</summary>
        public void Dispose() { }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>The size is read from a PNG header; other data gives an 8 x 8 texture.</summary>
        internal static Texture2D FromImage(byte[] data)
        {
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                return new Texture2D(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
            }
            return new Texture2D(8, 8);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public float pixelsPerUnit = 100;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            // The pivot is dropped, so the bounds below always centre on the position, whereas a
            // Unity sprite keeps its pivot.
            return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
        }
    }

    public class Renderer : Component
    {
        public int sortingLayerID;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size = sprite is null ? Vector3.zero : new Vector3(sprite.rect.width / sprite.pixelsPerUnit * s.x, sprite.rect.height / sprite.pixelsPerUnit * s.y, 0);
                // Rotation is ignored here, whereas Unity gives the world box around the rotated
                // sprite.
                return new Bounds(transform.position, size);
            }
        }
    }

    /// <summary>Keeps its points.</summary>
    public class LineRenderer : Renderer
    {
        public List<Vector3> positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (positions.Count < count) positions.Add(Vector3.zero);
            if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps whether it is playing; PlayOneShot prints the clip it plays, unless muted.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        [NonSerialized] bool playing;

        /// <summary>
        /// Stays true until Pause or Stop, whereas Unity's isPlaying turns false when the clip
        /// ends.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { if (!mute) Console.WriteLine("PlayOneShot: " + clip.name); }
    }

    public class AnimationClip : Object { }

    public class RuntimeAnimatorController : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public AnimationClip this[string name]
        {
            get { return clips.TryGetValue(name, out AnimationClip c) ? c : null; }
            set { clips[name] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        public bool IsName(string name) { return name == this.name || name == "Base Layer." + this.name; }
    }

    /// <summary>Keeps its parameters; its current state is `state` for `stateLength` seconds from its first use, then none.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string state = "";
        public float stateLength = float.MaxValue;
        [NonSerialized] float startTime = -1;
        [NonSerialized] public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// Parameters are only stored and nothing here changes the state on them, unlike the
        /// transitions of Unity's state machine.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (startTime < 0) startTime = Time.time;
            return new AnimatorStateInfo { name = Time.time - startTime < stateLength ? state : "" };
        }
    }

    /// <summary>A circle of `radius` (scaled by the object's x scale) around the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public enum TextAnchor { MiddleLeft, MiddleRight }
}
