/*
 * Captures one finished lecture as a flat record. The constructor copies the score, Tpack counts
 * and activity counters from the lecture result, formats the travel distance, and reads the layout
 * index from InterLevelData rather than the game state. It also turns the scenario flow, activity
 * results and teacher snapshots into string-keyed dictionaries and integer arrays.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using LectureResult = Assets.Scripts.LectureResult;
using TeacherLectureActionResult = Assets.Scripts.TeacherLectureActionResult;

#endregion Using Directives

public class Snapshot
{
    #region Fields

    public int ScenarioTime;

    #endregion

    #region Constructors

    public Snapshot(UnityGameState gs, LectureResult result)
    {
        this.ScenarioId = gs.Scenario.Name;
        this.Score = result.Score;
        this.PositiveTpackToCount = result.TpackPositiveCounts;
        this.NegativeTpackToCount = result.TpackNegativeCounts;
        // "F1" keeps one decimal, so 12.36 becomes "12.4"; the decimal separator follows the
        // current culture.
        this.TeacherTravelAmount = result.TeacherTravelAmount.ToString("F1");
        this.FocusCount = result.FocusCount;
        this.EyeContactCount = result.EyeContactCount;
        this.BoardUseCount = result.BoardUseCount;
       
        this.LayoutIndex = InterLevelData.ScenarioEnvironment.Classroom.InitialState;

        this.InitialFlow = new Dictionary<string, string>();
        // Each entry is keyed by the first trigger's time truncated to a whole number, so 90.7
        // gives "90". Every tuple needs at least one trigger and one action. A later tuple with
        // the same whole time overwrites the earlier type name.
        foreach (var triggerActionsTuple in gs.Scenario.Flow.LectureActions)
        {

            int time = (int)triggerActionsTuple.Triggers[0].Time;
            string timeString = time.ToString();
            string type = triggerActionsTuple.Actions[0].GetType().Name;
            this.InitialFlow[timeString] = type;
        }
        this.Activities = new Dictionary<string, string>();
        // Activities are keyed by start time as text, so activities starting at the same time keep
        // only the last localized name.
        foreach (TeacherLectureActionResult actionResult in result.ActivityResults)
        {
            string time = actionResult.StartTime.ToString();
            string localization = Localizer.Instance.GetString(actionResult.ActionStringId);
            this.Activities[time] = localization;
        }
        // Each snapshot's x, y and z are cast to int, truncating toward zero, so 57.9 becomes 57.
        // The three arrays share the snapshots' index order.
        this.ConcentrationValues = result.TeacherSnapshots.Select(x => (int)x.x).ToArray();
        this.EnjoymentValues = result.TeacherSnapshots.Select(x => (int)x.y).ToArray();
        this.KnowledgeValues = result.TeacherSnapshots.Select(x => (int)x.z).ToArray();
    }

    #endregion

    #region Properties

    public string ScenarioId { get; set; }

    /// <summary>
    /// StarCount, like ScenarioTime, is not set by the constructor and stays 0 until assigned.
    /// </summary>
    public int StarCount { get; set; }

    public int Score { get; set; }

    public Dictionary<string, int> PositiveTpackToCount { get; set; }

    public Dictionary<string, int> NegativeTpackToCount { get; set; }

    public string TeacherTravelAmount { get; set; }

    public int FocusCount { get; set; }

    public int EyeContactCount { get; set; }

    public int BoardUseCount { get; set; }

    public int LayoutIndex { get; set; }

  
    public Dictionary<string, string> InitialFlow { get; set; }

    public Dictionary<string, string> Activities { get; set; }

    public List<TabDurationEntry> TabDurations { get; private set; }

    public int[] ConcentrationValues { get; set; }

    public int[] EnjoymentValues { get; set; }

    public int[] KnowledgeValues { get; set; }

    #endregion
}
