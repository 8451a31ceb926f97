// Stand-in for BestHTTP.JSON.Json (BestHTTP's JSON reader/writer): a JSON object becomes
// Dictionary<string,object>, an array List<object>, a number double, then string, bool, null.
// Not BestHTTP's code; written from how src/ uses it.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BestHTTP.JSON
{
    public static partial class Json
    {
        /// <summary>The decoded value, or null if the text is not JSON (BestHTTP does not throw).</summary>
        public static object Decode(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            try { return ToPlain(Parse(json)); }
            catch (JsonException) { return null; }
        }

        /// <summary>Strict parse that keeps date-like strings as strings.</summary>
        internal static JToken Parse(string json)
        {
            using var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            var token = JToken.ReadFrom(reader);
            if (reader.Read()) throw new JsonReaderException("text after the JSON value");
            return token;
        }

        public static string Encode(object value) => JsonConvert.SerializeObject(value);

        internal static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var map = new Dictionary<string, object>();
                    foreach (var p in ((JObject)token).Properties()) map[p.Name] = ToPlain(p.Value);
                    return map;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token) list.Add(ToPlain(item));
                    return list;
                case JTokenType.Integer:
                case JTokenType.Float: return token.ToObject<double>();
                case JTokenType.Boolean: return (bool)token;
                case JTokenType.Null:
                case JTokenType.Undefined: return null;
                default: return token.ToString();
            }
        }
    }
}
