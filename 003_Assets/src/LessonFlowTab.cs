/*
 * Hosts the lesson flow editing tab and lets the user keep or discard changes to the scenario's
 * lecture flow. Each OnTabOpened refreshes the lesson plan and method list panels and then saves
 * the current flow as a serialized string. Exit deserializes that string back into the scenario,
 * restoring the flow as it was when the tab opened, while Ok keeps the edits; both close popup 3.
 * GameStateChanged re-chains the first trigger time of each lecture action so the actions run back
 * to back.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using Photon;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LessonFlowTab: SetupTab
{
    public LessonPlanView       lessonPlanPanel;
    public MethodListView  methodListPanel;
    public ScenarioSetupView sview;
	public GameObject TextsArea;
	public GameObject HiddenTextsArea;
	public Button HideTextsAreaButton;
	public Button ExitButton;
	public Button OkButton;

	private string _serializedFlow;
    // Use this for initialization
    void Awake ()
    {
        HideTextsAreaButton.onClick.AddListener(() => ToggleTextsAreaVisible());
        ExitButton.onClick.AddListener(() =>
        {
            InterLevelData.EditorGameState.Scenario.Flow = LectureFlow.Deserialize<LectureFlow>(this._serializedFlow);
            sview.PopUpPanel(3, false);
        });
        OkButton.onClick.AddListener(() => 
        {
            sview.PopUpPanel(3, false);
        });
	}

	private void Start()
	{
	    // Opening the tab at Start makes sure the flow has been saved before Exit can be clicked.
	    this.OnTabOpened();
	}

    public override void GameStateChanged()
    {
        base.GameStateChanged();
        if (!InterLevelData.EditorGameState.Scenario.TimelineDisabled
            && InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Any())
        {
            //Set initial time to that of the first lecture action
            var cumulativeTime = InterLevelData.EditorGameState.Scenario.Flow.LectureActions[0].Triggers[0].Time;

            //Set all time triggers, taking action duration into account
            foreach (var action in InterLevelData.EditorGameState.Scenario.Flow.LectureActions)
            {
                action.Triggers[0].Time = cumulativeTime;
                cumulativeTime += action.Actions[0].Duration;
            }
        }
    }

    public override void OnTabOpened()
    {
        base.OnTabOpened();
        lessonPlanPanel.GetAllScenarioLessons();
        methodListPanel.GetAllTeachingMethods();
		// Saved after the panels refresh, so this is the state that Exit restores.
		this._serializedFlow = InterLevelData.EditorGameState.Scenario.Flow.Serialize();
    }

    private void ClearLessonFlow()
    {
        InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Clear();
    }

    public void ToggleTextsAreaVisible()
    {
        TextsArea.SetActive(!TextsArea.activeSelf);
        HiddenTextsArea.SetActive(!HiddenTextsArea.activeSelf);
        // Mirrors the button vertically on each toggle so its icon points the other way.
        this.HideTextsAreaButton.transform.localScale = new Vector3(1, -this.HideTextsAreaButton.transform.localScale.y, 1);
    }
}
