/*
 * Holds key/value settings in a static list that starts with built-in defaults and is replaced by
 * whatever array the remote endpoint returns, once the web request succeeds. Init must run first:
 * it fills the defaults and starts the download through CoroutineStarter, so reads made before the
 * response arrives see the defaults. Callers read values through Lookup or MaxLevelLookup on
 * configList.
 */
using System;
using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using Assets.Scripts;

namespace Assets.Plugins.Scripts
{
    public static class RemoteConfig
    {
        static readonly string remoteconfigurl = "https://api.sheety.co/YOUR_SHEETY_PROJECT_ID";
        /// <summary>
        /// The download replaces the whole object, so a reference kept from earlier does not see
        /// the new values.
        /// </summary>
        public static RemoteConfigList configList;

        public static void Init()
        {
            // The defaults let lookups work offline and while the request is pending, and a failed
            // request leaves them in place.
            configList = new RemoteConfigList
            {
                configs = new[]
                {
                    new JsonObj{ Key = "feedbacklink", Value = "https://forms.gle/YOUR_FEEDBACK_FORM_ID" },
                    new JsonObj{ Key = "max_level", Value = "16" },
                    new JsonObj{ Key = "unlocklink", Value = "https://www.classroom-sim.example/" }
                }
            };
            CoroutineStarter.StartCoroutine(GetFeedbackLink());
        }

        public static IEnumerator GetFeedbackLink()
        {
            var req = UnityWebRequest.Get(remoteconfigurl);
            yield return req.Send();
            
            // On any error nothing changes. The body is parsed as a JSON array of Key/Value
            // objects that replaces the whole list, so a response without a key also drops that
            // key's default.
            if (String.IsNullOrEmpty(req.error))
            {
                var jsonResponse = req.downloadHandler.text;
                configList = new RemoteConfigList(JsonConvert.DeserializeObject<JsonObj[]>(jsonResponse));
            }
        }

        [Serializable]
        public class JsonObj
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

        public class RemoteConfigList
        {
            public JsonObj[] configs;

            public RemoteConfigList() { }
            public RemoteConfigList(JsonObj[] jsonObjs)
            {
                configs = jsonObjs;
            }

            /// <summary>
            /// Scans in order and returns the first matching Value, or an empty string when no key
            /// matches. Keys are compared case-sensitively.
            /// </summary>
            public string Lookup(string k)
            {
                var res = string.Empty;
                foreach (var c in configs)
                {
                    if (c.Key.Equals(k))
                    {
                        res = c.Value;
                        break;
                    }
                }

                return res;
            }

            /// <summary>
            /// A per-user key "max_level:" + email takes priority over the plain "max_level". For
            /// email "x" it checks "max_level:x" first. With a null email the key is just
            /// "max_level:". It throws if the chosen value is not an integer or if no "max_level"
            /// entry exists.
            /// </summary>
            public int MaxLevelLookup(string email = null)
            {
                return 
                    configs.Any(c => c.Key.Equals("max_level:" + email)) 
                    ? int.Parse(configs.First(c => c.Key.Equals("max_level:" + email)).Value)
                    : int.Parse(configs.First(c => c.Key.Equals("max_level")).Value);

            }
        }
    }
}
