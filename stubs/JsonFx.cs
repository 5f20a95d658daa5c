// Stand-in for JsonFx.Json: hands reading and writing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value) => JsonConvert.DeserializeObject<T>(value);
    }

    public class JsonWriter
    {
        public static string Serialize(object value) => JsonConvert.SerializeObject(value);
    }
}
