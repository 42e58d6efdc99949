// Stand-in for Unity's JsonUtility: public (and [SerializeField]) fields of serializable types, objects made without
// calling their constructors; the reading and writing is System.Text.Json's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type aType)
        {
            // Neither this filter nor WriteObject or ReadValue checks a field's class for
            // [Serializable], so nested objects of any class are written and read. Unity skips
            // fields whose class lacks that attribute.
            return aType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))));
        }

        public static string ToJson(object aObject) { return ToJson(aObject, false); }
        public static string ToJson(object aObject, bool aPrettyPrint)
        {
            if (aObject == null) return "";
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = aPrettyPrint }))
            {
                WriteObject(writer, aObject);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static void WriteObject(Utf8JsonWriter aWriter, object aObject)
        {
            aWriter.WriteStartObject();
            foreach (FieldInfo f in Fields(aObject.GetType()))
            {
                aWriter.WritePropertyName(f.Name);
                WriteValue(aWriter, f.GetValue(aObject), f.FieldType);
            }
            aWriter.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter aWriter, object aValue, Type aType)
        {
            if (aType == typeof(string)) aWriter.WriteStringValue((string)aValue ?? "");
            else if (aType == typeof(bool)) aWriter.WriteBooleanValue((bool)aValue);
            else if (aType.IsEnum) aWriter.WriteNumberValue(Convert.ToInt64(aValue));
            else if (aValue is float single) aWriter.WriteNumberValue(single);
            else if (aType.IsPrimitive) aWriter.WriteNumberValue(Convert.ToDouble(aValue));
            else if (aValue is IList list)
            {
                Type element = aType.IsArray ? aType.GetElementType() : aType.GetGenericArguments()[0];
                aWriter.WriteStartArray();
                foreach (object item in list) WriteValue(aWriter, item, element);
                aWriter.WriteEndArray();
            }
            else if (aValue == null) aWriter.WriteNullValue();
            else WriteObject(aWriter, aValue);
        }

        public static T FromJson<T>(string aJson) { return (T)FromJson(aJson, typeof(T)); }
        public static object FromJson(string aJson, Type aType)
        {
            using JsonDocument doc = JsonDocument.Parse(aJson);
            object result = RuntimeHelpers.GetUninitializedObject(aType);
            ReadObject(doc.RootElement, result);
            return result;
        }

        static void ReadObject(JsonElement aElement, object aTarget)
        {
            foreach (FieldInfo f in Fields(aTarget.GetType()))
            {
                if (aElement.TryGetProperty(f.Name, out JsonElement value)) f.SetValue(aTarget, ReadValue(value, f.FieldType));
            }
        }

        static object ReadValue(JsonElement aElement, Type aType)
        {
            if (aElement.ValueKind == JsonValueKind.Null) return null;
            if (aType == typeof(string)) return aElement.GetString();
            if (aType == typeof(bool)) return aElement.GetBoolean();
            if (aType.IsEnum) return Enum.ToObject(aType, aElement.GetInt64());
            if (aType.IsPrimitive) return Convert.ChangeType(aElement.GetDouble(), aType, System.Globalization.CultureInfo.InvariantCulture);
            if (aType.IsArray)
            {
                Type element = aType.GetElementType();
                var items = aElement.EnumerateArray().Select(e => ReadValue(e, element)).ToList();
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(aType))
            {
                IList list = (IList)Activator.CreateInstance(aType);
                foreach (JsonElement e in aElement.EnumerateArray()) list.Add(ReadValue(e, aType.GetGenericArguments()[0]));
                return list;
            }
            object result = RuntimeHelpers.GetUninitializedObject(aType);
            ReadObject(aElement, result);
            return result;
        }
    }
}
