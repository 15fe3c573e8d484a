/*
 * A guided tutorial for the scenario editor, made of coroutine steps that States lists in their
 * running order. HelloWorld chooses environments and loads ScenarioEditScene, and later steps look
 * up that scene's tabs. Most steps place ArrowReferencePoint at the edge of a target control and
 * show the arrow and panel. They switch controls on or off so that only the taught action is
 * possible, and poll each frame until the action's result appears. Fields carry state between
 * steps: infoText and okText from HelloWorld, and _addedFlowEntry from WaitForFlowSwipe to
 * WaitForFlowEntryDurationAdjustment.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UserInterfaceTutorial : TutorialBase
{
	/// <summary>
	/// Holds the buttons switched off by DisableAllOtherEnabledButtons, so that
	/// ReEnableDisabledButtons restores exactly those buttons.
	/// </summary>
	private List<Button> _disabledButtons;
	private Camera uiRenderCamera;

	private ScenarioManagerLibrary.ScenarioEnvironmentNamespace.ScenarioEnvironment targetEnvironment;
	
	private ScenarioSetupView scenarioSetup;

	/// <summary>
	/// The flow entry the player dragged in during WaitForFlowSwipe. The next step reads its timer
	/// and duration.
	/// </summary>
	private FlowEntryLessonView _addedFlowEntry;

	/// <summary>
	/// Set once in HelloWorld and reused as the panel title and button text by every later step.
	/// </summary>
	private string infoText;
	private string okText;
	
	private RectTransform m_arrowReferencePoint;


	public override StringId Title
	{
		get { return StringId.TUTORIAL_USER_INTERFACE_TITLE; }
	}

	public override StringId Description
	{
		get { return StringId.TUTORIAL_USER_INTERFACE_DESCRIPTION; }
	}

	protected RectTransform ArrowReferencePoint
	{
		get
		{
			// The anchor object is created lazily and created again whenever it is missing or
			// destroyed, for example after a scene load.
			if (m_arrowReferencePoint == null || m_arrowReferencePoint.Equals(null))
			{
				m_arrowReferencePoint = new GameObject("TutorialArrowReferencePoint", typeof(RectTransform))
					.transform as RectTransform;

				// ignoreLayout stops a parent layout group from moving the anchor after it has
				// been positioned.
				m_arrowReferencePoint.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
			}

			return m_arrowReferencePoint;
		}
	}

	/// <summary>
	/// Stays null until WaitForScenarioSelection sets it to Camera.main.
	/// </summary>
	protected override UnityEngine.Camera ArrowReferencePointCamera
	{
		get { return uiRenderCamera; }
	}
	
	protected override StateHolder[] States{
		get {
			// Each read builds a new array. The order here is the order in which the steps are
			// meant to run.
			return new[] 
			{ 
				new StateHolder(HelloWorld),
				new StateHolder(WaitForScenarioSelection),
				new StateHolder(WaitForLessonPlanButton),
				new StateHolder(WaitForFlowSwipe),
				new StateHolder(WaitForFlowEntryDurationAdjustment),
				new StateHolder(WaitForFlowConfirmation),
				new StateHolder(WaitForStudentPanel),
				new StateHolder(WaitForStudentPanelClose),
				new StateHolder(WaitForStart),
				new StateHolder(Fin),
			};
		}
	}

	public override void Stop()
	{
		base.Stop();
		// Reading ArrowReferencePoint creates the object if none exists, so this check passes and
		// the object is destroyed in either case.
		if (ArrowReferencePoint != null)
		{
			UnityEngine.Object.Destroy(ArrowReferencePoint.gameObject);
		}
	}

	protected void DisableAllOtherEnabledButtons(params Button[] excludedButtons)
	{
		// Earlier exclusions are undone first, so only one set of disabled buttons exists at a
		// time.
		ReEnableDisabledButtons();

		// Only buttons that are enabled now are recorded, so buttons that were already disabled
		// stay disabled on restore.
		_disabledButtons = FindObjectsOfType<Button>()
			.Except(excludedButtons)
			.Where(x => x.enabled)
			.ToList();

		foreach (Button button in _disabledButtons)
		{
			button.enabled = false;
		}
	}

	protected void ReEnableDisabledButtons()
	{
		if (_disabledButtons == null)
		{
			return;
		}

		foreach (Button button in _disabledButtons)
		{
			button.enabled = true;
		}
		_disabledButtons = null;
	}

	private IEnumerator WIP()
	{
		ShowTutorialPanel(
			new Vector2(0.5f, 0.5f),
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_NEW_SCENARIO),
			"Yapım aşamasında.",
			Localizer.Instance.GetString(StringId.GENERIC_OK));

		while (TutorialPanelVisible)
		{
			yield return null;
		}
	}

	private IEnumerator HelloWorld()
	{
		infoText = Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_NEW_SCENARIO);
		okText = Localizer.Instance.GetString(StringId.GENERIC_OK);
		
		ShowTutorialPanel(
			new Vector2(0.5f, 0.5f),
			infoText,
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_EXAMPLE_SCENARIO_1),
			okText);

		while (TutorialPanelVisible)
		{
			yield return null;
		}

		var isDefaultEnvironmentSet = false;
		// Skips environments whose school is named "Tutorial". The first other one becomes the
		// current scenario environment and the second is kept in targetEnvironment. For example,
		// with the list [Tutorial, A, B, C], A becomes current and B is kept.
		for (int i = 0; i < KarmaUtils.CachedEnvironments.Count; i++)
		{
			if (KarmaUtils.CachedEnvironments[i].School.Name == "Tutorial") continue;

			if (!isDefaultEnvironmentSet)
			{
				InterLevelData.ScenarioEnvironment = KarmaUtils.CachedEnvironments[i];
				isDefaultEnvironmentSet = true;
			}
			else
			{
				targetEnvironment = KarmaUtils.CachedEnvironments[i];
				break;
			}
		}
		
		// If every cached environment was skipped, this resets whatever environment InterLevelData
		// already held.
		InterLevelData.ScenarioEnvironment.Classroom.InitialState = 0;
		// The scene loads only after the user's progress has been fetched, and the tier is set
		// just before the load.
		CoroutineStarter.StartCoroutine(KarmaUtils.GetUserProgress(InterLevelData.AppConfig.UserInfo, () =>
		{
			InterLevelData.GameTier = "Level 1";
			SceneManager.LoadScene("ScenarioEditScene");
		}));
	}

	private IEnumerator WaitForScenarioSelection()
	{
		// The one-second wait lets the newly loaded scene build its tabs before they are searched
		// for.
		yield return new WaitForSeconds(1f);
		
		ScenarioSelectionTab scenarioSelectionTab = FindObjectOfType<ScenarioSelectionTab>();

		// Waits until the tab and its second scenario button exist, since the arrow is anchored to it.
		while (scenarioSelectionTab == null || scenarioSelectionTab.GetScenarioButton(1) == null)
		{
			yield return null;
			if (scenarioSelectionTab == null)
			{
				scenarioSelectionTab = FindObjectOfType<ScenarioSelectionTab>();
			}
		}

		ShowTutorialPanel(
			new Vector2(0.5f, 0.5f),
			infoText,
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_SELECT_SCENARIO),
			okText);

		uiRenderCamera = Camera.main;
		
		// The arrow is placed on the top edge of the second scenario button (index 1) and points
		// down at it.
		PositionRectTransformAtUIEdge(
			ArrowReferencePoint,
			scenarioSelectionTab.GetScenarioButton(1).transform,
			ArrowDirection.Up);

		ShowArrow(ArrowReferencePoint, ArrowDirection.Down);

		scenarioSetup = FindObjectOfType<ScenarioSetupView>();

		// The step ends only when the selected scenario is named "1", so picking any other
		// scenario keeps the tutorial waiting.
		while (scenarioSetup.CurrentGameState == null || scenarioSetup.CurrentGameState.Scenario.Name != "1")
		{
			yield return null;
		}

		HideTutorialPanel();
		HideArrow();
	}

	private IEnumerator WaitForLessonPlanButton()
	{
		ScenarioDetailsTab scenarioDetailsTab = FindObjectOfType<ScenarioDetailsTab>();
		Button DetailsButton = scenarioDetailsTab.StudentDetails;
		Button StartButton = scenarioDetailsTab.StartButton;
		// The lesson plan is the sibling that has a LessonFlowTab. Its activation shows that the
		// player pressed Edit.
		GameObject plan = scenarioDetailsTab.transform.parent.Cast<Transform>()
			.First(x => x.GetComponent<LessonFlowTab>()).gameObject;

		PositionRectTransformAtUIEdge(
			ArrowReferencePoint,
			scenarioDetailsTab.EditButton.transform,
			ArrowDirection.Left);

		ShowArrow(ArrowReferencePoint, ArrowDirection.Right);

		ShowTutorialPanel(
			new Vector2(0.25f, 0.5f),
			infoText,
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_SELECT_LESSON_PLAN),
			okText);

		// Start and the student details button are blocked so that Edit is the only way forward.
		// Later steps turn them back on.
		StartButton.interactable = false;
		DetailsButton.interactable = false;

		while (!plan.activeSelf)
		{
			yield return null;
		}

		HideArrow();
		HideTutorialPanel();
	}

	private IEnumerator WaitForFlowSwipe()
	{
		yield return new WaitForSeconds(0.5f);
		


		LessonFlowTab flowTab = FindObjectOfType<LessonFlowTab>();
		Button CancelButton = flowTab.ExitButton;
		Button OKButton = flowTab.OkButton;
		Button HideTextsAreaButton = flowTab.HideTextsAreaButton;
		ScrollRect scrollRectMethods = flowTab.gameObject.transform
			.Find("anim/DynamicArea/ActionsPanel/methods/lessonmethods/Scroll View").GetComponent<ScrollRect>();
		ScrollRect scrollRectMainFlow = flowTab.gameObject.transform
			.Find("anim/DynamicArea/ActionsPanel/mainflow/Scroll View").GetComponent<ScrollRect>();


		// Takes the first option of the first method button. Its label is used to recognise the
		// entry the player drags into the flow.
		var lesson = flowTab.methodListPanel.GetComponentInChildren<ScrollRect>().content.Cast<Transform>().First()
			.GetComponent<MethodButtonView>().OptionsHolder.Cast<Transform>().First();
		string lessonText = lesson.GetComponentInChildren<Text>(true).text;

		PositionRectTransformAtUIEdge(
			ArrowReferencePoint,
			lesson.transform,
			ArrowDirection.Right);

		ShowArrow(ArrowReferencePoint, ArrowDirection.Left);

		ShowTutorialPanel(
			new Vector2(0.75f, 0.5f),
			infoText,
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_MOVE_LESSON_INTO_FLOW),
			okText);

		// This snapshot of the existing entries lets Except pick out only the newly added entry,
		// matched by a description that contains lessonText.
		FlowEntryLessonView[] initialFlows = flowTab.lessonPlanPanel.GetComponentsInChildren<FlowEntryLessonView>();
		_addedFlowEntry = null;

		// The exits, the text toggle and both scroll views are locked while the drag is taught.
		// WaitForFlowConfirmation turns OK and the scroll views back on.
		CancelButton.interactable = false;
		OKButton.interactable = false;
		HideTextsAreaButton.interactable = false;
		scrollRectMethods.enabled = false;
		scrollRectMainFlow.enabled = false;

		do
		{
			yield return null;
			_addedFlowEntry = flowTab.lessonPlanPanel.GetComponentsInChildren<FlowEntryLessonView>()
				.Except(initialFlows)
				.FirstOrDefault(x => x.Description.text.Contains(lessonText));
		} while (_addedFlowEntry == null);

		HideArrow();
		HideTutorialPanel();
	}

	private IEnumerator WaitForFlowEntryDurationAdjustment()
	{
		PositionRectTransformAtUIEdge(
			ArrowReferencePoint,
			_addedFlowEntry.TimerButton.transform,
			ArrowDirection.Left);

		ShowArrow(ArrowReferencePoint, ArrowDirection.Right);
		
		ShowTutorialPanel(
				new Vector2(0.5f, 0.75f),
				infoText,
				Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_ADJUST_ACTION_DURATION),
				okText);

		// The entry's close button is blocked so the player cannot remove the entry before
		// changing its duration.
		_addedFlowEntry.gameObject.transform.Find("CloseButton").GetComponent<Button>().interactable = false;

		float initialDuration = _addedFlowEntry.Duration;

		// Mathf.Approximately means that any real change of duration ends the wait, while float
		// rounding noise does not.
		while (Mathf.Approximately(_addedFlowEntry.Duration, initialDuration))
		{
			yield return null;
		}

		HideArrow();
		HideTutorialPanel();
	}

	private IEnumerator WaitForFlowConfirmation()
	{
		LessonFlowTab lessonFlowTab = FindObjectOfType<LessonFlowTab>();

		Button OKButton = lessonFlowTab.OkButton;
		ScrollRect scrollRectMethods = lessonFlowTab.gameObject.transform
			.Find("anim/DynamicArea/ActionsPanel/methods/lessonmethods/Scroll View").GetComponent<ScrollRect>();
		ScrollRect scrollRectMainFlow = lessonFlowTab.gameObject.transform
			.Find("anim/DynamicArea/ActionsPanel/mainflow/Scroll View").GetComponent<ScrollRect>();

		PositionRectTransformAtUIEdge(
			ArrowReferencePoint,
			lessonFlowTab.OkButton.transform,
			ArrowDirection.Up);

		ShowArrow(ArrowReferencePoint, ArrowDirection.Down);
		
		ShowTutorialPanel(
				new Vector2(0.5f, 0.5f),
				infoText,
				Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_CONFIRM_LESSON_FLOW),
				okText);

		// This reverses the locks set in WaitForFlowSwipe, except for Cancel and the text toggle.
		OKButton.interactable = true;
		scrollRectMethods.enabled = true;
		scrollRectMainFlow.enabled = true;

		// The step completes when the flow tab deactivates, which happens when the player confirms
		// with OK.
		while (lessonFlowTab.gameObject.activeSelf)
		{
			yield return null;
		}

		HideArrow();
		HideTutorialPanel();
	}

	private IEnumerator WaitForStudentPanel()
	{
		ScenarioDetailsTab scenarioDetailsTab = FindObjectOfType<ScenarioDetailsTab>();
		Button EditButton = scenarioDetailsTab.EditButton;
		Button DetailsButton = scenarioDetailsTab.StudentDetails;

		PositionRectTransformAtUIEdge(
			ArrowReferencePoint,
			scenarioDetailsTab.StudentDetails.transform,
			ArrowDirection.Right);

		ShowArrow(ArrowReferencePoint, ArrowDirection.Left);

		ShowTutorialPanel(
			new Vector2(0.25f, 0.5f),
			infoText,
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_OPEN_STUDENT_PANEL),
			okText);

		// Details, blocked in WaitForLessonPlanButton, is allowed again, while Edit is now
		// blocked.
		DetailsButton.interactable = true;
		EditButton.interactable = false;

		// The student panel is found as the sibling that has a StudentTab, and its activation ends
		// the step.
		GameObject student = scenarioDetailsTab.transform.parent.Cast<Transform>()
			.First(x => x.GetComponent<StudentTab>()).gameObject;

		while (!student.activeSelf)
		{
			yield return null;
		}

		HideArrow();
		HideTutorialPanel();
	}

	private IEnumerator WaitForStudentPanelClose()
	{
		// Waits half a second so the student panel has opened before its exit button is used as
		// the arrow target.
		yield return new WaitForSeconds(0.5f);
		
		StudentTab studentTab = FindObjectOfType<StudentTab>();

		PositionRectTransformAtUIEdge(
			ArrowReferencePoint,
			studentTab.ExitButton.transform,
			ArrowDirection.Down);

		ShowArrow(ArrowReferencePoint, ArrowDirection.Up);
		
		ShowTutorialPanel(
			new Vector2(0.5f, 0.5f),
			infoText,
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_CLOSE_STUDENT_PANEL),
			okText);

		while (studentTab.gameObject.activeSelf)
		{
			yield return null;
		}

		HideArrow();
		HideTutorialPanel();
	}

	private IEnumerator WaitForStart()
	{
		ScenarioDetailsTab scenarioDetailsTab = FindObjectOfType<ScenarioDetailsTab>();
		Button EditButton = scenarioDetailsTab.EditButton;
		Button DetailsButton = scenarioDetailsTab.StudentDetails;

		Button startButton = FindObjectOfType<ScenarioSetupView>().StartButton;

		PositionRectTransformAtUIEdge(
			ArrowReferencePoint,
			startButton.transform,
			ArrowDirection.Down);

		ShowArrow(ArrowReferencePoint, ArrowDirection.Up);
		
		ShowTutorialPanel(
			new Vector2(0.5f, 0.5f),
			infoText,
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_START_SCENARIO),
			okText);

		// Only Start stays usable, and both Edit and the student details button are blocked.
		startButton.interactable = true;
		EditButton.interactable = false;
		DetailsButton.interactable = false;

		var done = false;
		// The button's onClick is swapped for an event that only sets done, so the click ends the
		// step without running the start handlers. The original event is put back afterwards.
		Button.ButtonClickedEvent dummyEvent = new Button.ButtonClickedEvent();
		dummyEvent.AddListener(() => { done = true; });

		Button.ButtonClickedEvent originalOnClick = startButton.onClick;
		startButton.onClick = dummyEvent;

		while (!done)
		{
			yield return null;
		}

		startButton.onClick = originalOnClick;

		HideArrow();
		HideTutorialPanel();
	}


	private IEnumerator Fin()
	{
		ShowTutorialPanel(
			new Vector2(0.5f, 0.5f),
			infoText,
			Localizer.Instance.GetString(StringId.TUTORIAL_USER_INTERFACE_FIN),
			okText);

		while (TutorialPanelVisible)
		{
			yield return null;
		}
		// After the final panel is dismissed, control returns to the tutorial selection scene.
		SceneManager.LoadScene("TutorialSelectionScene");
	}
}
