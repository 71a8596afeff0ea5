/*
 * Keeps saved values as JSON text in two dictionaries keyed alike, one holding the text and one
 * the value's assembly-qualified type name. SetValue writes both, GetValue reads both and rebuilds
 * an object of the recorded type, and the generic GetValue casts that result with a fallback. The
 * serializer includes public fields and writes Type values as their names.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LanroTra.Systems.Save
{
    /// <summary>
    /// The save file's content: each value kept as JSON under its key, with its type's name, so it
    /// reads back as the type it was saved as.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new TypeNameConverter() }
        };

        public Dictionary<string, string> values = new Dictionary<string, string>();
        public Dictionary<string, string> types = new Dictionary<string, string>();

        public void SetValue(string key, object value)
        {
            // A null value deletes the key from both dictionaries, so a later read gives null or
            // the default.
            if (value == null)
            {
                values.Remove(key);
                types.Remove(key);
                return;
            }

            values[key] = JsonSerializer.Serialize(value, value.GetType(), Options);
            types[key] = value.GetType().AssemblyQualifiedName;
        }

        public object GetValue(string key)
        {
            if (!values.TryGetValue(key, out string json) || !types.TryGetValue(key, out string typeName))
                return null;
            // A type name that cannot be resolved gives null here rather than an exception.
            Type type = Type.GetType(typeName);
            return type == null ? null : JsonSerializer.Deserialize(json, type, Options);
        }

        public T GetValue<T>(string key, T defaultValue = default)
        {
            // A missing key, a stored null or a value of another type all give the default; for
            // example an int saved and read with GetValue<long> gives the default, since a boxed
            // int is not a long.
            return GetValue(key) is T value ? value : defaultValue;
        }

        private class TypeNameConverter : JsonConverter<Type>
        {
            public override Type Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
                Type.GetType(reader.GetString());

            public override void Write(Utf8JsonWriter writer, Type value, JsonSerializerOptions options) =>
                writer.WriteStringValue(value.AssemblyQualifiedName);
        }
    }
}
