// Stand-in for Odin Inspector and Serializer (Sirenix): inspector attributes, and SerializationUtility handing on
// to System.Text.Json (fields included).
using System;
using System.Text;
using System.Text.Json;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class BoxGroupAttribute : Attribute { public BoxGroupAttribute(string group = "") { } }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute { public ButtonAttribute() { } public ButtonAttribute(string name) { } }
}

namespace Sirenix.Serialization
{
    public enum DataFormat { Binary, JSON, Nodes }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute { }

    public static class SerializationUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Converters = { new TypeConverter() } };

        /// <summary>Types are written by their assembly-qualified name.</summary>
        private class TypeConverter : System.Text.Json.Serialization.JsonConverter<Type>
        {
            public override Type Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => Type.GetType(reader.GetString());
            public override void Write(Utf8JsonWriter writer, Type value, JsonSerializerOptions options) => writer.WriteStringValue(value.AssemblyQualifiedName);
        }

        /// <summary>
        /// The format is ignored and every format gives UTF-8 JSON text, where Odin writes binary
        /// for DataFormat.Binary; private fields marked OdinSerialize are skipped, unlike in Odin.
        /// </summary>
        public static byte[] SerializeValue<T>(T value, DataFormat format) =>
            Encoding.UTF8.GetBytes(JsonSerializer.Serialize(value, value?.GetType() ?? typeof(T), Options));

        public static T DeserializeValue<T>(byte[] bytes, DataFormat format) =>
            JsonSerializer.Deserialize<T>(Encoding.UTF8.GetString(bytes), Options);
    }
}
