// Stand-in for the Unity engine's services (UnityEngine and its SceneManagement, U2D,
// EventSystems, Advertisements and Purchasing namespaces): logging, PlayerPrefs kept in a file,
// Resources.Load of the JSON prefab descriptions, blank assets, audio that plays nothing and
// records what was asked. Only the members the project's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");
        /// <summary>Where PlayerPrefs are kept; a test may point it at a fresh folder.</summary>
        public static string persistentDataPath { get { return dataPath; } set { dataPath = value; PlayerPrefs.values = null; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>The URLs asked to be opened, in order (nothing is opened here).</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
    }

    public static class WWW
    {
        public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
    }

    // Blank assets: sprites, textures and clips carry a name and nothing to draw or play.
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>Takes the size from a PNG header; false when the bytes are no PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }
    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D(100, 100);
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
    }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>What was asked of every audio source, in order, e.g. "PlayOneShot:GET_COIN_1".</summary>
        public static readonly List<string> log = new List<string>();
        public AudioClip clip;
        public bool loop;
        public void Play() { log.Add("Play:" + clip?.name); }
        public void Stop() { log.Add("Stop:" + clip?.name); }
        public void PlayOneShot(AudioClip c) { log.Add("PlayOneShot:" + c?.name); }
    }

    public class CanvasGroup : Behaviour
    {
        float alphaValue = 1;
        public float alpha { get { return alphaValue; } set { alphaValue = Math.Max(0, Math.Min(1, value)); } }
    }

    /// <summary>
    /// Loads the prefab descriptions in Resources/ beside the binaries: a GameObject with its
    /// name, components, fields and children. A reference field that a description leaves out
    /// gets a blank placeholder child carrying that component; a path with no file loads null.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (!prefabs.TryGetValue(path, out var go))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;
                Loop.buildingAsset = true;
                try { go = prefabs[path] = Build(JObject.Parse(File.ReadAllText(file)), null); }
                finally { Loop.buildingAsset = false; }
            }
            return type.IsAssignableFrom(typeof(GameObject)) ? go : typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        static Type TypeOf(string name)
        {
            if (!types.TryGetValue(name, out var t))
                types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .Where(x => typeof(Component).IsAssignableFrom(x) && (x.FullName == name || x.Name == name)).OrderBy(x => x.FullName == name ? 0 : 1).FirstOrDefault()
                    ?? throw new ArgumentException("Unknown component " + name);
            return t;
        }

        static GameObject Build(JObject desc, Transform parent, int depth = 0)
        {
            var go = new GameObject((string)desc["name"] ?? "GameObject", true) { active = (bool?)desc["active"] ?? true };
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var c in desc["components"] ?? new JArray()) Add(go, TypeOf((string)c));
            foreach (JObject child in desc["children"] ?? new JArray()) Build(child, go.transform, depth);
            foreach (var p in (JObject)desc["fields"] ?? new JObject())
            {
                var key = p.Key.Split('.');
                var field = go.components.SelectMany(c => Loop.SerializedFields(c.GetType()).Select(f => (c, f)))
                    .FirstOrDefault(x => x.f.Name == key.Last() && (key.Length == 1 || x.c.GetType().Name == key[0]));
                if (field.f == null) throw new ArgumentException("No field " + p.Key + " on " + go.name);
                field.f.SetValue(field.c, Value(p.Value, field.f.FieldType, go, field.f.Name, depth));
            }
            foreach (var c in go.components.ToArray()) Fill(c, depth);
            return go;
        }

        static Component Add(GameObject go, Type t)
        {
            if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
            var c = go.GetComponent(t);
            if (c == null) { c = (Component)Activator.CreateInstance(t, true); go.Attach(c); }
            return c;
        }

        // A component that a field needs and the description does not list is added, with its own placeholders.
        static object As(GameObject go, Type t, int depth)
        {
            if (t == typeof(GameObject) || t == typeof(Object)) return go;
            bool listed = go.GetComponent(t) != null;
            var c = Add(go, t);
            if (!listed && go.isAsset) Fill(c, depth);
            return c;
        }

        static object Value(JToken v, Type t, GameObject owner, string name, int depth)
        {
            if (v.Type == JTokenType.Null) return null;
            if (v is JObject o)
            {
                if (o["prefab"] != null) return As((GameObject)Load((string)o["prefab"], typeof(GameObject)), t, depth);
                if (o["ref"] != null) return As(owner.transform.Find((string)o["ref"]).gameObject, t, depth);
                if (o["name"] == null) o["name"] = name;
                return As(Build(o, owner.transform, depth), t, depth);
            }
            if (v is JArray a)
            {
                var element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = a.Select((x, i) => Value(x, element, owner, name + i, depth)).ToArray();
                if (t.IsArray) { var array = Array.CreateInstance(element, items.Length); items.CopyTo(array, 0); return array; }
                var list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (var x in items) list.Add(x);
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t)) { var asset = (Object)Activator.CreateInstance(t, true); asset.name = (string)v; return asset; }
            if (t.IsEnum) return v.Type == JTokenType.String ? Enum.Parse(t, (string)v) : Enum.ToObject(t, (int)v);
            return v.ToObject(t);
        }

        // Unity gives every serialized array and list an empty value; the stand-in also gives each
        // reference of a project script that the description leaves out a blank placeholder (an
        // engine component's own references, such as a sprite or a clip, stay unset).
        static void Fill(Component c, int depth)
        {
            if (c.GetType().Assembly == typeof(Component).Assembly) return;
            foreach (var f in Loop.SerializedFields(c.GetType()))
            {
                var t = f.FieldType;
                var v = f.GetValue(c);
                if (v != null && !(v is Object o && o == null)) continue;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && depth < 3)
                    f.SetValue(c, As(Build(new JObject { ["name"] = f.Name }, c.transform, depth + 1), t, depth + 1));
                else if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !typeof(Component).IsAssignableFrom(t))
                {
                    var asset = (Object)Activator.CreateInstance(t, true);
                    asset.name = f.Name;
                    f.SetValue(c, asset);
                }
            }
        }
    }

    namespace SceneManagement
    {
        public struct Scene { public string name { get; internal set; } }
        public static class SceneManager
        {
            static Scene active = new Scene { name = "Splash" };
            public static Scene GetActiveScene() { return active; }
            /// <summary>The scenes themselves are not written: loading one only makes it the active scene.</summary>
            public static void LoadScene(string sceneName) { active = new Scene { name = sceneName }; Debug.Log("LoadScene: " + sceneName); }
        }
    }

    namespace U2D
    {
        public class SpriteAtlas : Object
        {
            public Sprite GetSprite(string name) { return new Sprite { name = name }; }
        }
    }

    namespace EventSystems
    {
        public class EventSystem
        {
            public static EventSystem current { get; } = new EventSystem();
            public GameObject currentSelectedGameObject;
        }
        public class PointerEventData
        {
            public PointerEventData(EventSystem eventSystem) { }
        }
        public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    }

    // Imported by the scripts, with no member used: a namespace needs a type to exist.
    namespace Advertisements { internal static class Namespace { } }
    namespace Purchasing { internal static class Namespace { } }
}
