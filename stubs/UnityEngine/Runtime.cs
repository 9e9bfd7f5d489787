// Stand-in for the Unity engine (part: Time, Debug, Application, PlayerPrefs, Screen, Input, JsonUtility, Resources and assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        internal const float Frame = 1f / 60f;
        static float s_timeScale = 1f;
        public static float timeScale { get => s_timeScale; set => s_timeScale = Math.Max(0f, value); }
        /// <summary>
        /// Every frame counts as a fixed sixtieth of a second here, scaled by timeScale; Unity
        /// measures the real duration of the last frame.
        /// </summary>
        public static float deltaTime => Frame * s_timeScale;
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static int frameCount { get; private set; }
        internal static double s_real;   // simulated seconds since start (frames + away time)

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime; timeSinceLevelLoad += deltaTime; s_real += Frame;
        }
        internal static void LevelLoaded() => timeSinceLevelLoad = 0;
        internal static void Reset() { s_timeScale = 1; time = timeSinceLevelLoad = 0; frameCount = 0; s_real = 0; }
    }

    public static class Debug
    {
        static string Text(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Host.Log(Text(message));
        public static void LogWarning(object message) => Host.Log("Warning: " + Text(message));
        public static void LogError(object message) => Host.Log("Error: " + Text(message));
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage { English = 10, Russian = 30, Unknown = 42 }

    public static class Application
    {
        /// <summary>
        /// Read from GAME_DATA_PATH, else ./save, and the folder is created on each read; Unity
        /// gives a fixed per-platform app folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = "./save";
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static SystemLanguage systemLanguage =>
            string.Equals(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), "ru", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Russian : SystemLanguage.English;
        /// <summary>
        /// Always Android here whatever the machine; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// OpenURL and Quit only log a line in this stub; Unity opens the address or closes the
        /// player.
        /// </summary>
        public static void OpenURL(string url) => Host.Log("Application.OpenURL " + url);
        public static void Quit() => Host.Log("Application.Quit");
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here; Unity reports the current screen or window in pixels.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }
    public static class Input
    {
        public static Touch[] touches => new Touch[0];   // the console host has no touch screen
        public static Touch GetTouch(int index) => touches[index];
    }

    // Preferences in <persistentDataPath>/prefs.json, written on each change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");
        static Dictionary<string, object> Data
        {
            get
            {
                if (s_data != null) return s_data;
                s_data = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                        s_data[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value : p.Value.Type == JTokenType.Float ? (float)p.Value : (string)p.Value;
                return s_data;
            }
        }
        internal static void Reset() => s_data = null;
        static void Set(string key, object v) { Data[key] = v; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void Save()
        {
            var o = new JObject();
            foreach (var kv in Data) o[kv.Key] = kv.Value is float f ? new JValue((double)f) : JToken.FromObject(kv.Value);
            File.WriteAllText(FilePath, o.ToString());
        }
    }

    public static class JsonUtility
    {
        // Unity's rules: public fields and [SerializeField] non-public fields; no properties; no engine object references.
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                var list = new List<MemberInfo>();
                for (var bt = t; bt != null && bt != typeof(object) && bt != typeof(Object); bt = bt.BaseType)
                    list.InsertRange(0, bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
                            && !typeof(Object).IsAssignableFrom(f.FieldType) && !list.Any(m => m.Name == f.Name)));
                return list;
            }
            // like Unity: the parameterless constructor if there is one, else an object without constructor call
            protected override JsonObjectContract CreateObjectContract(Type t)
            {
                var c = base.CreateObjectContract(t);
                c.OverrideCreator = null;
                var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                c.DefaultCreator = ctor != null ? () => ctor.Invoke(null) : () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                return c;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            TypeNameHandling = TypeNameHandling.None,
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
        };
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// <summary>
        /// Newtonsoft here also reads top-level arrays and dictionaries, which Unity's JsonUtility
        /// rejects or skips.
        /// </summary>
        public static object FromJson(string json, Type type) => JsonConvert.DeserializeObject(json, type, s_settings);
        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, s_settings);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs in this stub; Unity's CreateInstance also calls Awake and
        /// OnEnable on the new object.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
    public class TextAsset : Object
    {
        string m_text;
        public TextAsset(string text) { m_text = text; }
        public string text => m_text;
        public override string ToString() => m_text;
    }
    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetFloat(string name, float value) => m_props[name] = value;
        public float GetFloat(string name) => m_props.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetColor(string name, Color value) => m_props[name] = value;
        public Color GetColor(string name) => m_props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
    }

    // Resources: the files copied from src/Resources next to the program.
    public static class Resources
    {
        static Dictionary<string, List<string>> s_index;
        static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, Type> s_scriptable = new Dictionary<string, Type>();   // JSON file -> its $type, or null
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static Dictionary<string, List<string>> Index
        {
            get
            {
                if (s_index != null) return s_index;
                s_index = new Dictionary<string, List<string>>();
                if (Directory.Exists(Root))
                    foreach (var f in Directory.GetFiles(Root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                        string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                        if (!s_index.TryGetValue(key, out var l)) s_index[key] = l = new List<string>();
                        l.Add(f);
                    }
                return s_index;
            }
        }
        internal static void Reset() { s_cache.Clear(); s_scriptable.Clear(); s_index = null; }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (path == null || !Index.TryGetValue(path.Trim('/'), out var files)) return null;
            // Untyped loads of a name with both a prefab and a sprite give the prefab, as the game expects.
            foreach (var f in files.OrderBy(f => !f.EndsWith(".prefab"))) { var a = Asset(f, type); if (a != null) return a; }
            return null;
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            string p = path.Trim('/');
            return Index.Where(kv => kv.Key == p || p == "" || kv.Key.StartsWith(p + "/")).OrderBy(kv => kv.Key, StringComparer.Ordinal)
                .SelectMany(kv => kv.Value).Select(f => Asset(f, type)).Where(a => a != null).ToArray();
        }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var assets = s_cache.Values.OfType<GameObject>().SelectMany(Engine.Subtree);
            return Engine.LiveObjects().Concat(assets).SelectMany(g => new Object[] { g }.Concat(g.m_components)).OfType<T>().ToArray();
        }
        /// <summary>
        /// Nothing is unloaded here and the operation is already done; Unity frees assets that are
        /// no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_done = true };

        static Object Asset(string file, Type want)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
            Type kind;
            Func<Object> make;
            switch (ext)
            {
                case ".json":
                    Type so = ScriptableType(file);
                    if (so != null && want.IsAssignableFrom(so))
                    {
                        kind = so;
                        make = () => { var o = ScriptableObject.CreateInstance(so); JsonUtility.FromJsonOverwrite(File.ReadAllText(file), o); return o; };
                    }
                    else { kind = typeof(TextAsset); make = () => new TextAsset(File.ReadAllText(file)); }
                    break;
                case ".png":
                    // A .png loads only as an empty Sprite here; Unity loads an image as a
                    // Texture2D unless a Sprite is asked for.
                    kind = typeof(Sprite); make = () => new Sprite();
                    break;
                case ".prefab":
                    kind = typeof(GameObject); make = () => Prefab(file, name);
                    break;
                default: return null;
            }
            if (!want.IsAssignableFrom(kind)) return null;
            if (!s_cache.TryGetValue((file, kind), out var asset) || !asset)
            {
                asset = make();
                asset.name = name;
                s_cache[(file, kind)] = asset;
            }
            return asset;
        }
        static Type ScriptableType(string file)
        {
            if (s_scriptable.TryGetValue(file, out var type)) return type;
            string text = File.ReadAllText(file);
            try
            {
                var t = text.TrimStart().StartsWith("{") ? JObject.Parse(text)["$type"] : null;
                type = t == null ? null : FindType((string)t, typeof(ScriptableObject));
            }
            catch (JsonException) { type = null; }
            return s_scriptable[file] = type;
        }
        /// <summary>
        /// A prefab here is a text file naming one component type per line, with # lines skipped;
        /// the object gets default field values and no children, whereas a Unity prefab keeps its
        /// whole hierarchy and saved values.
        /// </summary>
        static GameObject Prefab(string file, string name)
        {
            var g = new GameObject(name, true);
            foreach (var line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var t = FindType(line, typeof(Component));
                if (t == null) Debug.LogError("Prefab " + name + ": unknown component " + line);
                else g.AddComponent(t);
            }
            return g;
        }
        internal static Type FindType(string name, Type baseType) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .FirstOrDefault(t => (t.FullName == name || t.Name == name) && baseType.IsAssignableFrom(t) && !t.IsAbstract);
    }
}
