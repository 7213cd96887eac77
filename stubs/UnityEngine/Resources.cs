// Stand-in for Unity's engine: Resources.Load of views (plain-text .prefab files), data (TextAsset) and sounds (AudioClip).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, object> assets = new Dictionary<string, object>();

        /// <summary>The asset at Resources/path, or null when no file is there.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!assets.TryGetValue(key, out object asset))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                // Takes the first file of that name in sorted order, with any extension and
                // whatever T is; Unity returns only an asset of type T.
                string file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault()
                    : null;
                asset = file == null ? null : Read(typeof(T), file, Path.GetFileName(path));
                assets[key] = asset;
            }
            return (T)asset;
        }

        private static Object Read(Type type, string file, string name)
        {
            if (type == typeof(GameObject))
            {
                return Prefab(File.ReadAllLines(file), name);
            }
            if (type == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllText(file)) { name = name };
            }
            // The clip never reads the file, so it holds no audio, unlike a Unity AudioClip loaded
            // from Resources.
            return new AudioClip { name = name };
        }

        /// <summary>
        /// Builds a GameObject tree from lines of "path Component... [@x,y,z]": "." is the root, "!" before a
        /// path starts that object inactive, "@" gives its local position (else the origin), "#" starts a comment.
        /// </summary>
        private static GameObject Prefab(string[] lines, string name)
        {
            var root = new GameObject(name, false);
            foreach (string line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string path = words[0].TrimStart('!');
                GameObject go = root;
                if (path != ".")
                {
                    foreach (string part in path.Split('/'))
                    {
                        Transform child = go.transform.Find(part);
                        if (child == null)
                        {
                            child = new GameObject(part, false).transform;
                            child.SetParent(go.transform, false);
                        }
                        go = child.gameObject;
                    }
                }
                go.activeSelfValue = !words[0].StartsWith("!");
                foreach (string component in words.Skip(1))
                {
                    if (component.StartsWith("@"))
                    {
                        float[] xyz = component.Substring(1).Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                        go.transform.localPosition = new Vector3(xyz[0], xyz[1], xyz[2]);
                        continue;
                    }
                    ((Component)Activator.CreateInstance(ComponentType(component), true)).Reattach(go);
                }
            }
            return root;
        }

        private static Type ComponentType(string name)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetExportedTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return type ?? throw new ArgumentException("no component type " + name);
        }
    }

    public class TextAsset : Object
    {
        private readonly string content;

        internal TextAsset(string content)
        {
            this.content = content;
        }

        public string text { get { return content; } }
    }

    public class AudioClip : Object
    {
    }
}
