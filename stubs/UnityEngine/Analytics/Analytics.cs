// Stand-in for the Unity engine (UnityEngine.Analytics): events are logged and sent nowhere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static AnalyticsResult SetUserId(string userId)
        {
            Debug.Log("Analytics user: " + userId);
            // Ok comes back whatever is passed; Unity's can return other results, such as
            // AnalyticsDisabled, when it can't send.
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics event: " + customEventName + " (" + (eventData == null ? "" : string.Join(", ", eventData.Select(f => f.Key + "=" + f.Value))) + ")");
            return AnalyticsResult.Ok;
        }
    }
}
