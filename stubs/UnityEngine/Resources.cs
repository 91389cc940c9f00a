// Stand-in for UnityEngine (Unity's engine API): Resources reads the project's JSON assets (see ASSETS.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        static Object Load(string path, Type type)
        {
            Object asset = LoadAsset(path);
            // A missing asset yields a cached, default-constructed object of the requested type
            // named after the path, where Unity returns null.
            return asset == null ? Placeholder(path, type) : Match(asset, type);
        }

        /// <summary>
        /// Runs at once and drops every cached asset and placeholder, so the next load builds new
        /// objects; Unity returns an AsyncOperation and frees only unreferenced assets.
        /// </summary>
        public static void UnloadUnusedAssets() => cache.Clear();

        /// <summary>
        /// A missing folder makes Directory.GetFiles throw, while Unity returns an empty array;
        /// only .json files are listed, so .txt assets are skipped.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Directory.GetFiles(Path.Combine(Root, path), "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.GetRelativePath(Root, f).Replace('\\', '/'))
                .Select(f => Match(LoadAsset(f.Substring(0, f.Length - 5)), typeof(T))).OfType<T>().ToArray();
        }

        static Object Match(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset))
            {
                return asset;
            }
            return asset is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        static Object Placeholder(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (!cache.TryGetValue(key, out Object art))
            {
                art = cache[key] = (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileName(path);
            }
            return art;
        }

        static Object LoadAsset(string path)
        {
            if (cache.TryGetValue(path, out Object asset))
            {
                return asset;
            }
            string file = Path.Combine(Root, path + ".json"), text = Path.Combine(Root, path + ".txt");
            if (!File.Exists(file))
            {
                return File.Exists(text) ? cache[path] = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(text) } : null;
            }
            JObject json = JObject.Parse(File.ReadAllText(file));
            if (json["components"] == null && json["children"] == null)
            {
                ScriptableObject so = ScriptableObject.Create(FindType((string)json["type"]));
                so.name = Path.GetFileName(path);
                cache[path] = so;
                Populate(so, json["fields"], null);
                so.Enable(false);
                return so;
            }
            List<(Object target, JToken fields)> entries = new List<(Object, JToken)>();
            GameObject root = Build(json, entries);
            root.name = (string)json["name"] ?? Path.GetFileName(path);
            cache[path] = root;
            foreach ((Object target, JToken fields) e in entries)
            {
                Populate(e.target, e.fields, root);
            }
            return root;
        }

        static GameObject Build(JToken json, List<(Object, JToken)> entries)
        {
            GameObject go = new GameObject((string)json["name"] ?? "GameObject", false) { layer = (int?)json["layer"] ?? 0, tag = (string)json["tag"] ?? "Untagged" };
            go.SetActive((bool?)json["active"] ?? true);
            HashSet<Component> used = new HashSet<Component>();
            foreach (JToken entry in json["components"] ?? new JArray())
            {
                Type type = FindType((string)entry["type"]);
                Component c = type == typeof(Transform) ? go.transform : go.components.FirstOrDefault(x => x.GetType() == type && !used.Contains(x)) ?? go.AddComponent(type);
                used.Add(c);
                entries.Add((c, entry["fields"]));
            }
            foreach (JToken child in json["children"] ?? new JArray())
            {
                Build(child, entries).transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void Populate(Object target, JToken fields, GameObject root)
        {
            if (fields is JObject obj)
            {
                JsonSerializer serializer = JsonSerializer.Create(Serialization.Settings(true, new ReferenceConverter(root)));
                serializer.Populate(obj.CreateReader(), target);
                Serialization.Normalize(target);
            }
        }

        static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                Assembly.Load("Assembly-CSharp");
                type = types[name] = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
            }
            return type;
        }

        class ReferenceConverter : JsonConverter
        {
            readonly GameObject root;

            public ReferenceConverter(GameObject root)
            {
                this.root = root;
            }

            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                string path = (string)JToken.Load(reader);
                if (!path.StartsWith("."))
                {
                    return Load(path, objectType);
                }
                Transform t = path == "." ? root.transform : root.transform.Find(path.Substring(2));
                return objectType == typeof(GameObject) ? t.gameObject : Match(t.gameObject, objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }
    }
}
