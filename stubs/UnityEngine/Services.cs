// Stand-in for the Unity engine (UnityEngine): prefs, application, settings, screen, resources,
// physics queries and the plain components (rigidbody, collider, camera, audio, textures).
// Nothing is rendered, played or simulated: each keeps the values the game's scripts set and read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

    /// <summary>
    /// Kept in a file, so that the next start finds the last one's values: the path in the
    /// PLAYERPREFS_FILE environment variable, else playerprefs.json beside the program.
    /// </summary>
    public static class PlayerPrefs {
        static Dictionary<string, string> data;

        static string FilePath {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json"); }
        }

        static Dictionary<string, string> Data {
            get {
                if (data == null)
                    data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return data;
            }
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0) {
            string s;
            int v;
            return Data.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0) {
            string s;
            float v;
            return Data.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") {
            string s;
            return Data.TryGetValue(key, out s) ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll() {
            Data.Clear();
            Save();
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

        static void Set(string key, string value) {
            Data[key] = value;
            // Written to the file on every set, while Unity keeps changes in memory until Save or
            // quit.
            Save();
        }
    }

    public enum SystemLanguage { English, Russian }

    public static class Application {
        public static string loadedLevelName { get; private set; }

        /// <summary>Ends the loaded scene's objects and has the host build the named one.</summary>
        public static void LoadLevel(string name) {
            loadedLevelName = name;
            Engine.Load(name);
        }

        public static void Quit() { Engine.quit = true; }
        /// <summary>
        /// Only logs the address, while Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static SystemLanguage systemLanguage {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
        }
    }

    public static class QualitySettings {
        static int level;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public static class RenderSettings {
        public static Color ambientLight;
        public static Material skybox;
    }

    public static class Screen {
        public static int width = 1280, height = 720;

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Resources {
        /// <summary>Reads Resources/&lt;path&gt;.* beside the program: a TextAsset or a Texture2D.</summary>
        public static Object Load(string path, Type systemTypeInstance) {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*") : new string[0];
            if (files.Length == 0) return null;
            if (systemTypeInstance == typeof(TextAsset)) return new TextAsset { name = path, text = File.ReadAllText(files[0]) };
            if (systemTypeInstance != typeof(Texture2D)) return null;
            byte[] png = File.ReadAllBytes(files[0]);
            // The size stands in the PNG header, big-endian at bytes 16 and 20.
            return new Texture2D(png[18] << 8 | png[19], png[22] << 8 | png[23]) { name = path };
        }
    }

    public class TextAsset : Object {
        public string text;
    }

    public class Texture : Object { }

    public class Texture2D : Texture {
        readonly Color[] pixels;
        readonly int width, height;

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>A pixel outside the texture is left alone.</summary>
        public void SetPixel(int x, int y, Color color) {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        /// <summary>
        /// Does nothing, while Unity uploads the set pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Cubemap : Texture { }

    public class Shader : Object {
        /// <summary>
        /// Never null here, unlike Unity, which gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object {
        public Color color = Color.white;
        public Shader shader;
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) {
            Texture t;
            return textures.TryGetValue(name, out t) ? t : null;
        }
    }

    public class Projector : Behaviour {
        public Material material;
    }

    public class GUITexture : Behaviour { }

    public static class GUI {
        public static Color color;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class AudioSource : Behaviour {
        bool playing;
        public bool isPlaying { get { return playing; } }
        /// <summary>
        /// isPlaying stays true until Pause here, while Unity's turns false when a clip that does
        /// not loop ends.
        /// </summary>
        public void Play() { playing = true; }
        public void Pause() { playing = false; }
    }

    public class Camera : Behaviour {
        public int cullingMask = -1;

        /// <summary>The camera on the active object tagged MainCamera.</summary>
        public static Camera main {
            get {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                    if (camera.tag == "MainCamera") return camera;
                return null;
            }
        }
    }

    public static class LayerMask {
        static readonly List<string> layers = new List<string>();

        /// <summary>Each name gets its own fixed index from 8 on, the first user layer.</summary>
        public static int NameToLayer(string layerName) {
            // An unknown name gets a new layer here, while Unity gives -1 for a layer that is not
            // defined.
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return 8 + layers.IndexOf(layerName);
        }
    }

    public class Rigidbody : Component {
        public Vector3 velocity, angularVelocity;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
    }

    /// <summary>A box of the given size around its transform's position, along the world axes.</summary>
    public class Collider : Component {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit {
        public Vector3 point, normal;
        public float distance;
        public Transform transform;
        public Rigidbody rigidbody;
    }

    public static class Physics {
        /// <summary>
        /// The nearest active box that the ray enters within maxDistance; a ray that starts inside
        /// a box does not hit it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit();
            bool found = false;
            Vector3 dir = direction / direction.magnitude;
            foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 normal = new Vector3();
                for (int i = 0; i < 3 && enter <= exit; i++) {
                    float lo = c.transform.position[i] - c.size[i] / 2, hi = c.transform.position[i] + c.size[i] / 2;
                    if (Math.Abs(dir[i]) < 1e-9f) {
                        if (origin[i] < lo || origin[i] > hi) exit = float.NegativeInfinity;
                        continue;
                    }
                    float near = ((dir[i] > 0 ? lo : hi) - origin[i]) / dir[i];
                    float far = ((dir[i] > 0 ? hi : lo) - origin[i]) / dir[i];
                    if (near > enter) {
                        enter = near;
                        normal = new Vector3(i == 0 ? -Math.Sign(dir[i]) : 0, i == 1 ? -Math.Sign(dir[i]) : 0, i == 2 ? -Math.Sign(dir[i]) : 0);
                    }
                    exit = Math.Min(exit, far);
                }
                if (enter > 0 && enter <= exit && enter <= maxDistance && (!found || enter < hitInfo.distance)) {
                    found = true;
                    Rigidbody body = c.GetComponentInParent<Rigidbody>();
                    hitInfo.point = origin + dir * enter;
                    hitInfo.normal = normal;
                    hitInfo.distance = enter;
                    hitInfo.rigidbody = body;
                    hitInfo.transform = body != null ? body.transform : c.transform;
                }
            }
            return found;
        }
    }
}
