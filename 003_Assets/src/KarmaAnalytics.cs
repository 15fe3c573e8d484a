/*
 * Wraps Unity Analytics so that every call returns Unity's AnalyticsResult to the caller. The
 * three scenario methods convert the string scenario id to an integer and send a custom event with
 * named fields. When the id is not an integer, they send nothing and return InvalidData.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public static class KarmaAnalytics
{
    public static AnalyticsResult SetUserId(string userId)
    {
        // The id is passed to Unity unchanged, and Unity's result is returned as is.
        return Analytics.SetUserId(userId);
    }

    public static AnalyticsResult PostScenarioStartedData(string scenarioId, bool isSpectator)
    {
        int scenarioIdInt;

        // TryParse fails on null, empty, non-numeric or out-of-range text. For example, "42" sends
        // ScenarioId 42, while "42a" or "3000000000" skips the event. The same check is repeated
        // in the aborted and completed methods.
        if (int.TryParse(scenarioId, out scenarioIdInt))
        {
            return Analytics.CustomEvent("ScenarioStarted", new Dictionary<string, object>()
            {
                {"ScenarioId", scenarioIdInt },
                {"IsSpectator", isSpectator }
            });
        }
        else
        {
            return AnalyticsResult.InvalidData;
        }
    }

    public static AnalyticsResult PostScenarioAbortedData(string scenarioId, int timePassed, bool isSpectator)
    {
        int scenarioIdInt;

        if (int.TryParse(scenarioId, out scenarioIdInt))
        {
            return Analytics.CustomEvent("ScenarioAborted", new Dictionary<string, object>()
            {
                { "ScenarioId", scenarioIdInt },
                { "TimePassed", timePassed },
                { "IsSpectator", isSpectator }
            });
        }
        else
        {
            return AnalyticsResult.InvalidData;
        }
    }

    public static AnalyticsResult PostScenarioCompletedData(string scenarioId, int starCount, int score, bool isSpectator)
    {
        int scenarioIdInt;

        if (int.TryParse(scenarioId, out scenarioIdInt))
        {
            return Analytics.CustomEvent("ScenarioCompleted", new Dictionary<string, object>()
            {
                { "ScenarioId", scenarioIdInt },
                { "StarCount", starCount },
                { "Score", score },
                { "IsSpectator", isSpectator }
            });
        }
        else
        {
            return AnalyticsResult.InvalidData;
        }
    }
}
