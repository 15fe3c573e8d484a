// Stand-in for LitJson's JsonData: a parsed JSON value (held as a Newtonsoft.Json token) read by property name, as a string, or written back as JSON.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData
    {
        private readonly JToken _token;

        internal JsonData(JToken token)
        {
            _token = token;
        }

        // A JSON null is a null JsonData, as in LitJson.
        internal static JsonData Wrap(JToken token)
        {
            return token.Type == JTokenType.Null ? null : new JsonData(token);
        }

        public JsonData this[string prop_name]
        {
            get
            {
                var obj = _token as JObject;
                if (obj == null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                JToken value;
                if (!obj.TryGetValue(prop_name, out value)) throw new KeyNotFoundException("The given key '" + prop_name + "' was not present in the dictionary.");
                return Wrap(value);
            }
        }

        public string GetString()
        {
            if (_token.Type != JTokenType.String) throw new InvalidOperationException("JsonData instance doesn't hold a string");
            return (string)_token;
        }

        public string ToJson()
        {
            return _token.ToString(Formatting.None);
        }
    }
}
