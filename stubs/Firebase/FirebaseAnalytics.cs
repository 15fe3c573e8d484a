// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics, Parameter): an event is written to the log with its parameters; nothing is sent.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        private readonly string _name;
        private readonly object _value;

        public Parameter(string parameterName, string parameterValue)
        {
            _name = parameterName;
            _value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            _name = parameterName;
            _value = parameterValue;
        }

        public override string ToString()
        {
            return _name + "=" + _value;
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventPostScore = "post_score";
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventTutorialComplete = "tutorial_complete";
        public const string ParameterCharacter = "character";
        public const string ParameterLevel = "level";
        public const string ParameterScore = "score";

        public static void LogEvent(string name)
        {
            Debug.Log("Firebase Analytics event (not sent): " + name);
        }

        /// <summary>
        /// Names and parameters are not checked here; Firebase refuses to record an event whose
        /// name breaks its naming rules.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Firebase Analytics event (not sent): " + name + " (" + string.Join(", ", parameters.Select(p => p.ToString()).ToArray()) + ")");
        }
    }
}
