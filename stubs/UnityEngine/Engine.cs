// Stand-in for the Unity engine's services and components: camera, canvas, sound, materials,
// logging, application, input, PlayerPrefs, Resources and WWW. No renderer and no sound device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum RuntimePlatform { WindowsEditor, Android, LinuxPlayer }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Player.FindAll<Camera>().Find(c => c.enabled); } }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
    }

    public class Material : Object
    {
        public readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        static string persistentPath;
        public static string persistentDataPath
        {
            get { return persistentPath ?? (persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData")); }
            set { persistentPath = value; Directory.CreateDirectory(value); }
        }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void Quit() { Player.quit = true; }
        public static void LoadLevel(string name) { Player.levelToLoad = name; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        static Dictionary<string, string> Prefs()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (loadedFrom != file)
            {
                loadedFrom = file;
                prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return prefs;
        }

        static void Set(string key, string value)
        {
            Prefs()[key] = value;
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(prefs));
        }

        public static string GetString(string key) { return Prefs().TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return int.TryParse(GetString(key), out int v) ? v : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
                Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
                asset.name = Path.GetFileName(path);
                if (asset is TextAsset text) text.text = File.ReadAllText(file);
                return asset;
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public class WWW
    {
        readonly Task<string> load;

        public WWW(string url)
        {
            load = url.StartsWith("http://") || url.StartsWith("https://")
                ? new HttpClient().GetStringAsync(url)
                : Task.Run(() => File.ReadAllText(url.StartsWith("file://") ? url.Substring(7) : url));
        }

        public bool isDone { get { return load.IsCompleted; } }
        public string error { get { return load.IsFaulted ? load.Exception.InnerException.Message : null; } }
        public string text { get { return load.IsCompletedSuccessfully ? load.Result : ""; } }
    }
}
