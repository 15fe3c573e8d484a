/*
 * Drives the lesson-planning screen. A button swaps the visible text area with its hidden
 * counterpart. On start, the lecture actions are laid end to end on the timeline, and then the
 * lesson plan and method list views load their data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.UI.ScenarioSetup;

public class LessonFlowPanel : MonoBehaviour {
	public LessonPlanView lessonPlanPanel;
    public MethodListView methodListPanel;

    public GameObject TextsArea;
    public GameObject HiddenTextsArea;

    public Button HideTextsAreaButton;

	// Use this for initialization
	void Awake () {
	    HideTextsAreaButton.onClick.AddListener(() => { ToggleTextsAreaVisible(); });
	}

    public void ToggleTextsAreaVisible() {
        TextsArea.SetActive(!TextsArea.activeSelf);
        HiddenTextsArea.SetActive(!HiddenTextsArea.activeSelf);
        // Negating the y scale flips the button graphic on every toggle, while x and z are reset
        // to 1.
        HideTextsAreaButton.transform.localScale = new Vector3(1, -HideTextsAreaButton.transform.localScale.y, 1);
    }

	// Use this for initialization
	void Start () {
	    // Chains each action's first trigger to the previous action's end; for example, a first
	    // trigger at 10 with durations 5 and 3 yields trigger times 10, 15 and 18.
	    if (!InterLevelData.EditorGameState.Scenario.TimelineDisabled && InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Any()) {
			// Set lecture actions default relative time based on previous actions.
			float time = InterLevelData.EditorGameState.Scenario.Flow.LectureActions[0].Triggers[0].Time;
			foreach (var triggerActionTuple in InterLevelData.EditorGameState.Scenario.Flow.LectureActions) {
				triggerActionTuple.Triggers[0].Time = time;
				time += triggerActionTuple.Actions[0].Duration;
			}
		}

		lessonPlanPanel.GetAllScenarioLessons ();
		methodListPanel.GetAllTeachingMethods ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
