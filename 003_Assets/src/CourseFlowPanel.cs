/*
 * Fills the details panel with a numbered list of the scenario's lecture actions, one line each,
 * using the localized text of each entry's first action.
 */
using System.Linq;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class CourseFlowPanel : ScenarioDetailsPanel {
    // Use this for initialization
    void Start () {
		
    }
	
    // Update is called once per frame
    void Update () {
		
    }
    public override void SetPanelInformation() {
        base.SetPanelInformation();

        Description.text = string.Empty;
        var i = 0;
        // The counter is pre-incremented, so numbering starts at 1, giving lines like "1-Text" and
        // "2-Text"; only Actions[0] of each entry is read.
        InterLevelData.UnityGameState.Scenario.Flow.LectureActions.ForEach(triggerTuple => Description.text += (++i) + "-" + Localizer.Instance.GetString(triggerTuple.Actions[0].StringId).Trim() + System.Environment.NewLine);
    }

    private string FirstCharToUpper(string input) {
        if (string.IsNullOrEmpty(input)) {
            return input;
        } else {
            char first = input.First();
            return first.ToString().ToUpper() + input.Substring(1);
        }
    }
}
