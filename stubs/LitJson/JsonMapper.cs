// Stand-in for LitJson's JsonMapper: JSON through System.Text.Json, skipping [NonSerialized] and [NonSerializedProperty] members.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

// Marks a property that JsonMapper must neither write nor read.
[AttributeUsage(AttributeTargets.Property)]
public class NonSerializedPropertyAttribute : Attribute { }

namespace LitJson
{
    // Writes and reads public fields and properties; enums as numbers.
    public static class JsonMapper
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SkipMarked } }
        };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), Options);
        }

        public static T ToObject<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }
            return JsonSerializer.Deserialize<T>(json, Options);
        }

        static void SkipMarked(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                ICustomAttributeProvider member = info.Properties[i].AttributeProvider;
                if ((member is FieldInfo field && field.IsDefined(typeof(NonSerializedAttribute), false))
                    || (member is PropertyInfo prop && prop.IsDefined(typeof(NonSerializedPropertyAttribute), true)))
                    {
                    info.Properties.RemoveAt(i);
                }
            }
        }
    }
}
