// Stand-in for the Unity engine's platform services (UnityEngine): Resources (text assets and
// sprites from the output's Resources/ folder, prefabs that the host registers), PlayerPrefs (kept
// in a file whose folder the host sets), Application, Screen, and Input.location, the device's
// location service (off unless the host turns it on with a position).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Host only: registers a prefab that BUILD makes anew for each Instantiate.</summary>
        public static void AddPrefab(string name, Func<GameObject> build) => prefabs[name] = new GameObject(name, build);

        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject))
                return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
            // Only a .txt file for a text asset or a .png for anything else is looked for here,
            // whereas Unity finds an asset of any supported format by its path.
            string file = Path.Combine(root, path + (type == typeof(TextAsset) ? ".txt" : ".png"));
            if (!File.Exists(file))
                return null;
            if (!loaded.TryGetValue(file, out Object asset))
                loaded[file] = asset = type == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : new Sprite(Path.GetFileName(path));
            return asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(root, path);
            if (!Directory.Exists(folder))
                return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f)
                .Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).Where(a => a != null).ToArray();
        }

        /// <summary>Placeholders take no memory worth freeing, so nothing is unloaded.</summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        static string folderValue = Directory.GetCurrentDirectory();
        static Dictionary<string, string> prefs;

        /// <summary>Host only: the folder of the prefs file.</summary>
        public static string folder
        {
            get => folderValue;
            // A new folder drops values not yet saved, and nothing saves them at quit, whereas
            // Unity writes its prefs as the app quits.
            set { folderValue = value; prefs = null; }
        }

        static string file => Path.Combine(folderValue, "playerprefs.txt");

        static Dictionary<string, string> all
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return prefs;
            }
        }

        public static string GetString(string key, string defaultValue = "") => all.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => all[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(folderValue);
            File.WriteAllLines(file, all.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static bool isMobilePlatform { get; set; }
        public static string productName { get; set; } = "planisphere";
        public static string version { get; set; } = "1.0";
        public static readonly List<string> openedURLs = new List<string>();

        /// <summary>
        /// Only records and prints the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum LocationServiceStatus { Stopped, Running }

    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
    }

    public class LocationService
    {
        public bool isEnabledByUser { get; private set; }
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; private set; }

        /// <summary>Host only: the device is switched on and is at LATITUDE, LONGITUDE.</summary>
        public void SetDevice(float latitude, float longitude)
        {
            isEnabledByUser = true;
            lastData = new LocationInfo { latitude = latitude, longitude = longitude };
        }

        public void Start()
        {
            // Running comes at once here, whereas Unity's service reports Initializing first.
            if (isEnabledByUser)
                status = LocationServiceStatus.Running;
        }
        public void Stop() => status = LocationServiceStatus.Stopped;
    }

    public static class Input
    {
        public static LocationService location { get; set; } = new LocationService();
    }
}
