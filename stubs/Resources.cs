// Stand-in for Unity's Resources and its assets (TextAsset, Sprite, AudioClip), and the stand-in's
// plain prefab format: a JSON object with name, tag, layer, active, position, scale, components
// (each a "type" and values for its fields) and children of the same shape.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; internal set; }
    }

    // No sound is played, so no clip is ever loaded.
    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // PATH.prefab gives a prefab, PATH.txt a TextAsset, PATH.png a Sprite; anything else null.
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(Application.dataPath, "Resources", path);
            if (File.Exists(file + ".prefab"))
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".prefab"));
                JsonElement json = doc.RootElement.Clone();
                asset = new GameObject(json.TryGetProperty("name", out JsonElement n) ? n.GetString() : Path.GetFileName(path)) { prefab = json, prefabPath = path };
            }
            else if (File.Exists(file + ".txt"))
            {
                asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            }
            else if (File.Exists(file + ".png"))
            {
                byte[] png = File.ReadAllBytes(file + ".png");
                // Every sprite here covers its whole image, with its size read from the PNG
                // header, whereas in Unity a sprite's rect can be only part of its texture.
                int width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
                int height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
                asset = new Sprite { name = Path.GetFileName(path), rect = new Rect(0, 0, width, height) };
            }
            return loaded[path] = asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    internal static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // Builds a fresh copy; fields are set before Awake, as in Unity.
        internal static GameObject Build(JsonElement json, Transform parent, string source)
        {
            var made = new List<(Component, JsonElement)>();
            GameObject root = Create(json, parent, made, source);
            foreach (var (component, spec) in made) SetValues(component, spec, root, source);
            if (root.activeInHierarchy) Engine.Activate(root);
            return root;
        }

        static GameObject Create(JsonElement json, Transform parent, List<(Component, JsonElement)> made, string source)
        {
            var go = new GameObject(json.TryGetProperty("name", out JsonElement name) ? name.GetString() : "GameObject");
            go.transform.SetParentLocal(parent);
            if (json.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (json.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
            if (json.TryGetProperty("active", out JsonElement active)) go.active = active.GetBoolean();
            if (json.TryGetProperty("position", out JsonElement position)) go.transform.localPosition = (Vector3)Value(position, typeof(Vector3), null, source);
            if (json.TryGetProperty("scale", out JsonElement scale)) go.transform.localScale = (Vector3)Value(scale, typeof(Vector3), null, source);
            if (json.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement spec in components.EnumerateArray())
                {
                    var component = (Component)Activator.CreateInstance(FindType(spec.GetProperty("type").GetString(), source));
                    component.gameObject = go;
                    go.components.Add(component);
                    made.Add((component, spec));
                }
            }
            if (json.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray()) Create(child, go.transform, made, source);
            }
            return go;
        }

        static Type FindType(string name, string source)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                // The game's scripts are in the assemblies that the host's own code brings in.
                List<Assembly> users = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine")).ToList();
                type = users.SelectMany(a => a.GetReferencedAssemblies()).Select(Assembly.Load).Concat(users)
                    .Where(a => a == typeof(Prefab).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                    .Distinct().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
                types[name] = type ?? throw new InvalidDataException($"{source}: unknown component type {name}");
            }
            return type;
        }

        static void SetValues(Component component, JsonElement spec, GameObject root, string source)
        {
            Type type = component.GetType();
            foreach (JsonProperty p in spec.EnumerateObject())
            {
                if (p.Name == "type") continue;
                // Only public fields and public properties with a public setter are filled here,
                // whereas Unity's serializer fills fields, including private ones marked
                // SerializeField, and never properties; a value naming no such member throws here,
                // where Unity skips serialized data that matches no field.
                FieldInfo field = type.GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo property = field == null ? type.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance) : null;
                if (field == null && property?.SetMethod?.IsPublic != true)
                    throw new InvalidDataException($"{source}: {type.Name} has no field {p.Name}");
                Type valueType = field?.FieldType ?? property.PropertyType;
                object value = Value(p.Value, valueType, root, source);
                if (field != null) field.SetValue(component, value);
                else property.SetValue(component, value);
            }
        }

        static object Value(JsonElement v, Type t, GameObject root, string source)
        {
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(LayerMask)) return (LayerMask)v.GetInt32();
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
            {
                float[] n = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
                float At(int i, float otherwise) => i < n.Length ? n[i] : otherwise;
                if (t == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
                if (t == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
                return new Color(At(0, 1), At(1, 1), At(2, 1), At(3, 1));
            }
            if (t.IsArray)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Value(items[i], t.GetElementType(), root, source), i);
                return array;
            }
            string path = v.GetString();
            if (path.StartsWith("@"))
            {
                Object asset = Resources.Load(path.Substring(1));
                if (asset == null && t != typeof(AudioClip)) throw new InvalidDataException($"{source}: no resource {path}");
                return t.IsInstanceOfType(asset) ? asset : null;
            }
            Transform target = path == "" ? root.transform : root.transform.Find(path);
            if (target == null) throw new InvalidDataException($"{source}: no object {path}");
            if (t == typeof(GameObject)) return target.gameObject;
            return target.gameObject.GetComponent(t) ?? throw new InvalidDataException($"{source}: {path} has no {t.Name}");
        }
    }
}
