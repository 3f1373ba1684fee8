// Stand-in for UnityEngine.JsonUtility over System.Text.Json: it reads and writes the fields that
// Unity serializes (public or [SerializeField]), writes null strings, lists and objects as empty
// ones, and leaves a field whose key is missing at its default.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToNode(obj, obj.GetType()).ToJsonString();

        public static T FromJson<T>(string json) => (T)FromNode(JsonNode.Parse(json), typeof(T));

        static JsonNode ToNode(object value, Type type)
        {
            if (type == typeof(string)) return JsonValue.Create((string)value ?? "");
            if (type == typeof(bool)) return JsonValue.Create((bool)value);
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt64(value));
            if (type.IsPrimitive) return value is float f ? JsonValue.Create(f) : value is double d ? JsonValue.Create(d) : JsonValue.Create(Convert.ToInt64(value));
            // A top-level array or List passed to ToJson comes out here as a JSON array, and
            // FromJson reads one. Unity's ToJson gives {} for an array, and its FromJson needs a
            // JSON object.
            if (ElementType(type) is Type element)
                return new JsonArray(((IEnumerable)value ?? Array.Empty<object>()).Cast<object>().Select(v => ToNode(v, element)).ToArray());
            // Any class is written and read here with its serialized fields, whether or not it is
            // marked [Serializable]. Unity's serializer leaves out a field whose class is not
            // marked [Serializable].
            value ??= Activator.CreateInstance(type, true);
            var node = new JsonObject();
            foreach (var field in Object.SerializedFields(type).Reverse())
                node[field.Name] = ToNode(field.GetValue(value), field.FieldType);
            return node;
        }

        static object FromNode(JsonNode node, Type type)
        {
            if (type == typeof(string)) return node?.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node?.ToJsonString() ?? "";
            if (type == typeof(bool)) return node?.GetValueKind() == JsonValueKind.True;
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(Number(node)));
            if (type.IsPrimitive) return Convert.ChangeType(Number(node), type, CultureInfo.InvariantCulture);
            if (ElementType(type) is Type element)
            {
                var items = (node as JsonArray ?? new JsonArray()).Select(n => FromNode(n, element)).ToList();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            var result = Activator.CreateInstance(type, true);
            if (node is JsonObject obj)
                foreach (var field in Object.SerializedFields(type))
                    if (obj.TryGetPropertyValue(field.Name, out var fieldNode))
                        field.SetValue(result, FromNode(fieldNode, field.FieldType));
            return result;
        }

        static double Number(JsonNode node) => node?.GetValueKind() switch
        {
            JsonValueKind.Number => node.GetValue<double>(),
            JsonValueKind.String => double.TryParse(node.GetValue<string>(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0,
            _ => 0
        };

        static Type ElementType(Type type) =>
            type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) ? type.GetGenericArguments()[0] : null;
    }
}
