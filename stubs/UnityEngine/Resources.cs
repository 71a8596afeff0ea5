// Stand-in for Unity's Resources and JsonUtility: data assets are JSON files under a Resources folder beside the
// program; objects the host builds in code can be registered under a path. Art that is missing loads as a blank
// placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The Resources folder: RESOURCES_DIR, else Resources/ beside the program.</summary>
        public static string Root
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("RESOURCES_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources") : dir;
            }
        }

        /// <summary>An object the host built in code (a prefab), found by Load under this path.</summary>
        public static void Register(string path, Object asset) => registered[path] = asset;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
            if (loaded.TryGetValue(path, out asset) && type.IsInstanceOfType(asset)) return asset;
            string file = Path.Combine(Root, path + ".json");
            if (File.Exists(file) && type == typeof(TextAsset))
                return loaded[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            if (File.Exists(file) && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
                Type concrete = type;
                if (doc.RootElement.TryGetProperty("$type", out JsonElement typeName))
                    concrete = FindType(typeName.GetString()) ?? type;
                var so = (ScriptableObject)Activator.CreateInstance(concrete, true);
                so.name = Path.GetFileName(path);
                loaded[path] = so;
                JsonUtility.Populate(doc.RootElement, so);
                Engine.Send(so, "OnEnable", null);
                return so;
            }
            // A missing Sprite, Texture, AudioClip, Material or Mesh comes back as a blank object
            // named after the path, unlike Unity, where Resources.Load gives null for a path with
            // no asset.
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(AudioClip) || type == typeof(Material) || type == typeof(Mesh))
            {
                Object blank = type == typeof(Sprite) ? new Sprite() : type == typeof(Texture2D) || type == typeof(Texture) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type);
                blank.name = Path.GetFileName(path);
                loaded[path] = blank;
                return blank;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            var found = new List<T>();
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal))
                {
                    T t = Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'));
                    if (t != null) found.Add(t);
                }
            found.AddRange(registered.Where(r => r.Key.StartsWith(path + "/") && r.Value is T).Select(r => (T)r.Value));
            return found.ToArray();
        }

        /// <summary>
        /// Loads at once and completes the request before returning, unlike Unity, where a
        /// ResourceRequest is not done on the call's own frame and the asset arrives on a later
        /// frame.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            var request = new ResourceRequest { asset = Load<T>(path) };
            request.Complete();
            return request;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where UnloadUnusedAssets frees assets that
        /// nothing references any more and returns an AsyncOperation to wait on.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        internal static void Reset() { loaded.Clear(); registered.Clear(); }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
            ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(t => t.Name == name);
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>Unity's field rules over JSON: public and [SerializeField] fields; an asset reference is its
    /// Resources path; "$type" names a derived class.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            var options = new JsonWriterOptions { Indented = prettyPrint };
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, options)) Write(writer, obj, obj.GetType());
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            return Read(doc.RootElement, type);
        }

        public static void FromJsonOverwrite(string json, object target)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            Populate(doc.RootElement, target);
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsLiteral && IsMarkedSerialized(f))
                        list.Add(f);
            return list;
        }

        /// <summary>Public, [SerializeField], [SerializeReference] or Odin's [OdinSerialize].</summary>
        internal static bool IsMarkedSerialized(FieldInfo f) =>
            f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference))
            || f.GetCustomAttributes().Any(a => a.GetType().Name == "OdinSerializeAttribute");

        internal static void Populate(JsonElement e, object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
                if (e.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
                else if (f.GetValue(target) == null && IsSerializedValue(f.FieldType))
                    f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : New(f.FieldType));
            if (target is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
        }

        /// <summary>As in Unity, a serialized list, array or [Serializable] class is never null once loaded.</summary>
        private static bool IsSerializedValue(Type type) =>
            type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && !type.IsInterface && !type.IsAbstract &&
            (type.IsArray || (type.IsGenericType && typeof(IList).IsAssignableFrom(type)) || type.IsDefined(typeof(SerializableAttribute), false));

        private static object Read(JsonElement e, Type type, object existing = null)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
            if (type == typeof(bool)) return e.GetBoolean();
            if (type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(), type, CultureInfo.InvariantCulture);
            if (Nullable.GetUnderlyingType(type) is Type inner) return Read(e, inner);
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (e.ValueKind == JsonValueKind.String) return Resources.Load(e.GetString(), type);
                if (typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    Type concrete = e.TryGetProperty("$type", out JsonElement tn) ? Resources.FindType(tn.GetString()) ?? type : type;
                    var so = (ScriptableObject)Activator.CreateInstance(concrete, true);
                    Populate(e, so);
                    return so;
                }
                return null;
            }
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                var items = e.EnumerateArray().Select(x => Read(x, et)).ToList();
                Array array = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            if (type.IsGenericType && typeof(IList).IsAssignableFrom(type))
            {
                Type et = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, et));
                return list;
            }
            // Reads generic dictionaries with each property name as a key, unlike Unity's
            // JsonUtility, which does not serialize Dictionary fields at all.
            if (type.IsGenericType && typeof(IDictionary).IsAssignableFrom(type))
            {
                Type[] args = type.GetGenericArguments();
                var dict = (IDictionary)Activator.CreateInstance(type);
                foreach (JsonProperty p in e.EnumerateObject())
                    dict[Read(JsonDocument.Parse(JsonSerializer.Serialize(p.Name)).RootElement, args[0])] = Read(p.Value, args[1]);
                return dict;
            }
            Type actual = e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out JsonElement t2) ? Resources.FindType(t2.GetString()) ?? type : type;
            object obj = existing != null && !actual.IsValueType && existing.GetType() == actual ? existing : New(actual);
            foreach (FieldInfo f in actual.IsValueType && actual.Assembly == typeof(Object).Assembly
                         ? actual.GetFields(BindingFlags.Instance | BindingFlags.Public) : Fields(actual))
                if (e.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(obj, Read(v, f.FieldType, f.GetValue(obj)));
            if (obj is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
            return obj;
        }

        private static object New(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            return type.GetConstructor(Engine.AnyInstance, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
        }

        private static void Write(Utf8JsonWriter w, object value, Type type)
        {
            switch (value)
            {
                case null: w.WriteNullValue(); return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case Enum en: w.WriteNumberValue(Convert.ToInt64(en)); return;
                // A non-ScriptableObject asset reference is written as its name string, unlike
                // Unity's JsonUtility, which writes such a reference as an object holding its
                // instance ID.
                case Object o when !(o is ScriptableObject): w.WriteStringValue(o.name); return;
            }
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt == typeof(decimal)) { w.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture).ToLowerInvariant()); return; }
            // Writes dictionaries as JSON objects keyed by ToString of each key, unlike Unity's
            // JsonUtility, which leaves dictionary fields out.
            if (value is IDictionary dict)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry d in dict) { w.WritePropertyName(d.Key.ToString()); Write(w, d.Value, d.Value?.GetType()); }
                w.WriteEndObject();
                return;
            }
            if (value is IEnumerable items)
            {
                w.WriteStartArray();
                foreach (object item in items) Write(w, item, item?.GetType());
                w.WriteEndArray();
                return;
            }
            w.WriteStartObject();
            if (type != null && vt != type) w.WriteString("$type", vt.FullName);
            IEnumerable<FieldInfo> fields = vt.IsValueType && vt.Assembly == typeof(Object).Assembly
                ? vt.GetFields(BindingFlags.Instance | BindingFlags.Public) : Fields(vt);
            foreach (FieldInfo f in fields)
            {
                w.WritePropertyName(f.Name);
                Write(w, f.GetValue(value), f.FieldType);
            }
            w.WriteEndObject();
        }
    }
}
