// Stand-in for LitJson's JsonMapper (the type-hinting LitJson fork): objects are written and read by Newtonsoft.Json; type hints become Newtonsoft type names (so a report written with hints reads back as the same derived types), and members marked LitJson.JsonIgnore (or Newtonsoft's JsonIgnore) are skipped.
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace LitJson
{
    public class JsonMapper
    {
        private static readonly IContractResolver Resolver = new IgnoringContractResolver();

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings(false));
        }

        public static void ToJson(object obj, JsonWriter writer)
        {
            writer.Builder.Append(JsonConvert.SerializeObject(obj, Settings(writer.TypeHinting)));
        }

        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings(false));
        }

        public static T ToObject<T>(JsonReader reader)
        {
            return JsonConvert.DeserializeObject<T>(reader.Text, Settings(reader.TypeHinting));
        }

        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return JsonData.Wrap(JToken.ReadFrom(reader));
            }
        }

        private static JsonSerializerSettings Settings(bool typeHinting)
        {
            return new JsonSerializerSettings
            {
                ContractResolver = Resolver,
                TypeNameHandling = typeHinting ? TypeNameHandling.Auto : TypeNameHandling.None,
                // Strings that look like dates stay strings, as LitJson reads them.
                DateParseHandling = DateParseHandling.None
            };
        }

        private class IgnoringContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member.IsDefined(typeof(JsonIgnoreAttribute), true)) property.Ignored = true;
                return property;
            }
        }
    }
}
