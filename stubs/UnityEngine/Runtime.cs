// Stand-in for the Unity engine's services: Time (the player loop's clock), Debug (to stderr),
// Application (platform from the UNITY_PLATFORM setting; OpenURL prints the address) and
// Resources (text assets read from the Resources folder; a missing prefab is a blank placeholder,
// whose objects' scripts, and their fields' values, come from placeholder_scripts.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return time; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static RuntimePlatform? _platform;

        /// <summary>The platform played: the UNITY_PLATFORM setting, else Linux.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform p;
                if (_platform == null)
                    _platform = Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM") ?? "", out p) ? p : RuntimePlatform.LinuxPlayer;
                return _platform.Value;
            }
            set { _platform = value; }
        }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static void OpenURL(string url) { PlayerLoop.output.WriteLine("open url: " + url); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The Resources folder: beside the program unless set.</summary>
        public static string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                string file = new[] { ".xml", ".txt", ".json", ".bytes", "" }.Select(e => Path.Combine(root, path + e)).FirstOrDefault(File.Exists);
                return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            GameObject prefab;
            if (!prefabs.TryGetValue(path, out prefab))
            {
                prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) { placeholder = true };
                foreach (string[] line in PlayerLoop.DataLines("placeholder_scripts.txt"))
                {
                    string[] at = line[0].Split(':');
                    if (at[0] != path) continue;
                    foreach (GameObject go in Objects(prefab.transform, at.Length > 1 ? at[1] : null))
                    {
                        Component script = null;
                        foreach (string word in line.Skip(1))
                            if (word.Contains("=")) Set(script, word.Split(new[] { '=' }, 2));
                            else script = go.AddComponent(PlayerLoop.TypeNamed(word));
                    }
                }
                prefabs[path] = prefab;
            }
            return prefab;
        }

        /// <summary>
        /// A "field=value" word after a script on a line sets that script's public field, as the
        /// prefab would: a string, a number, or a Vector3 written "x,y,z".
        /// </summary>
        static void Set(Component script, string[] field)
        {
            FieldInfo f = script.GetType().GetField(field[0]);
            float[] v = f.FieldType == typeof(Vector3) ? field[1].Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray() : null;
            f.SetValue(script, v != null ? new Vector3(v[0], v[1], v[2]) : Convert.ChangeType(field[1], f.FieldType, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The objects a line of placeholder_scripts.txt names under a prefab's root: the root, a
        /// child path, or "Name*N" for N children Name1..NameN.
        /// </summary>
        static IEnumerable<GameObject> Objects(Transform root, string childPath)
        {
            if (childPath == null) return new[] { root.gameObject };
            string[] last = childPath.Split('*');
            if (last.Length == 1) return new[] { root.Find(childPath).gameObject };
            int slash = last[0].LastIndexOf('/');
            Transform parent = slash < 0 ? root : root.Find(last[0].Substring(0, slash));
            return Enumerable.Range(1, int.Parse(last[1])).Select(i => parent.Find(last[0].Substring(slash + 1) + i).gameObject).ToList();
        }
    }
}
