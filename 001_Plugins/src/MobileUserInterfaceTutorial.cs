/*
 * Mobile tutorial made of step coroutines, listed in States. Each step usually leaves only its
 * target button and Skip enabled, shows localized text and an arrow at the target, and yields
 * every frame until the player acts. The awaited action is a menu change, an expanded panel, a
 * click or a duration change. Then the step hides the arrow and panel and re-enables buttons. Some
 * steps swap a button's onClick to detect the click and record in _restoreOnClick how to put it
 * back, so Stop can undo the swap mid-step.
 */
using System.Collections;
using DG.Tweening;
using JetBrains.Annotations;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using Ease = DG.Tweening.Ease;

// ReSharper disable RedundantEmptyFinallyBlock
// ReSharper disable CheckNamespace
public class MobileUserInterfaceTutorial : UserInterfaceTutorial
{
	/// <summary>
	/// Cache filled lazily by the MenuNavigator property.
	/// </summary>
	private MenuNavigator _menuNavigator;
	/// <summary>
	/// Non-null only while a step has replaced a button's onClick; invoking it puts the original
	/// event back.
	/// </summary>
	private System.Action _restoreOnClick;

	
	/// <summary>
	/// Builds a new array on every read; each entry wraps one of the step coroutines below.
	/// </summary>
	protected override StateHolder[] States => new[]
	{
		new StateHolder(HelloWorld),
		new StateHolder(Reports),
		new StateHolder(Back),
		new StateHolder(Play),
		new StateHolder(ScenarioSelect),
		new StateHolder(ChangePlanButton),
		new StateHolder(PlanChange),
		new StateHolder(SelectMethod),
		new StateHolder(AddMethod),
		new StateHolder(RevealActivityTime),
		new StateHolder(AdjustActivityTime),
		new StateHolder(ApplyChanges),
		new StateHolder(DiscardChanges),
		new StateHolder(StudentsPanel),
		new StateHolder(StudentsDetails),
		new StateHolder(LayoutInfo),
		new StateHolder(StartButton),
		new StateHolder(Fin),
	};

	protected override Camera ArrowReferencePointCamera => Camera.main;

	/// <summary>
	/// Moves the arrow onto the reference point, and only while the arrow object is active.
	/// </summary>
	protected override void UpdateArrowPosition()
	{
		if (arrow != null && arrow.gameObject.activeSelf)
			arrow.position = arrowReferencePoint.position;
	}

	private MenuNavigator MenuNavigator
	{
		get
		{
			// Unity's bool conversion treats a destroyed object as false, so the navigator is
			// found again if the cached one was destroyed.
			if (!_menuNavigator) _menuNavigator = FindObjectOfType<MenuNavigator>();

			return _menuNavigator;
		}
	}

	private string InfoText => Localizer.Instance.GetString(StringId.Info);
	private string OkText => Localizer.Instance.GetString(StringId.Ok);

	/// <summary>
	/// Tutorial strings are consecutive ids from TutorialMobile; GetText(3) reads TutorialMobile +
	/// 3.
	/// </summary>
	private string GetText(int id)
	{
		return Localizer.Instance.GetString(StringId.TutorialMobile + id);
	}

	/// <summary>
	/// Panel titled with the Info string and with an Ok button; position defaults to (0.5, 0.5).
	/// </summary>
	private void ShowTutorialPanelQuick(int textId, float normalizedX = 0.5f, float normalizedY = 0.5f)
	{
		ShowTutorialPanel(new Vector2(normalizedX, normalizedY), InfoText, GetText(textId), OkText);
	}

	/// <summary>
	/// Places the shared reference point at the given edge of the target, then points the arrow in
	/// the given direction from there.
	/// </summary>
	private void ShowArrowQuick(Transform target, ArrowDirection position, ArrowDirection direction)
	{
		PositionRectTransformAtUIEdge(ArrowReferencePoint, target, position);
		ShowArrow(ArrowReferencePoint, direction);
	}

	private void HideArrowPanelAndReEnableButtons()
	{
		HideArrow();
		HideTutorialPanel();
		ReEnableDisabledButtons();
	}

	#region State Functions

	


	[UsedImplicitly]
	private IEnumerator HelloWorld()
	{
		// Only Skip stays clickable while the greeting is shown.
		DisableAllOtherEnabledButtons(SkipButton);

		ShowTutorialPanelQuick(0, 0.5f);

		while (TutorialPanelVisible) yield return null;

		// Moves on to the Intro menu only after the player dismisses the panel.
		MenuNavigator.Proceed(true, MenuType.Intro);

		ReEnableDisabledButtons();
	}

	[UsedImplicitly]
	private IEnumerator Reports()
	{
		Button loadReport = FindObjectOfType<MainMenuMobile>().LoadReport;

		DisableAllOtherEnabledButtons(loadReport, SkipButton);

		ShowTutorialPanelQuick(1, 0.75f);
		ShowArrowQuick(loadReport.transform, ArrowDirection.Right, ArrowDirection.Left);

		while (MenuNavigator.CurrentMenu != MenuType.Players) yield return null;

		HideArrowPanelAndReEnableButtons();
		yield return new WaitForSeconds(1f);
	}

	[UsedImplicitly]
	private IEnumerator Back()
	{
		DisableAllOtherEnabledButtons(MenuNavigator.PrevButton, SkipButton);

		ShowTutorialPanelQuick(2, 0.5f);
		ShowArrowQuick(MenuNavigator.PrevButton.transform, ArrowDirection.Right, ArrowDirection.Left);

		while (MenuNavigator.CurrentMenu != MenuType.Intro) yield return null;

		HideArrowPanelAndReEnableButtons();
		yield return new WaitForSeconds(1f);
	}

	[UsedImplicitly]
	private IEnumerator Play()
	{
		Button play = FindObjectOfType<MainMenuMobile>().SinglePlayer;

		DisableAllOtherEnabledButtons(play, SkipButton);

		ShowTutorialPanelQuick(3, 0.75f);
		ShowArrowQuick(play.transform, ArrowDirection.Right, ArrowDirection.Left);

		while (MenuNavigator.CurrentMenu != MenuType.Scenarios) yield return null;

		HideArrowPanelAndReEnableButtons();
		yield return new WaitForSeconds(1f);
	}

	[UsedImplicitly]
	private IEnumerator ScenarioSelect()
	{
		// The first scenario button. The wait below needs both the Plan menu and a loaded scenario
		// whose name matches this button's.
		SetupMobileScenarioButton but = FindObjectOfType<ScenarioSelectionMobile>().GetButton(0);

		DisableAllOtherEnabledButtons(but.GetComponentInChildren<Button>(), SkipButton);

		ShowTutorialPanelQuick(4, 0.5f);
		ShowArrowQuick(but.transform, ArrowDirection.Down, ArrowDirection.Up);

		while (MenuNavigator.CurrentMenu != MenuType.Plan || InterLevelData.EditorGameState.Scenario.Name != but.ScenarioName) yield return null;

		HideArrowPanelAndReEnableButtons();
		yield return new WaitForSeconds(1f);
	}

	[UsedImplicitly]
	private IEnumerator ChangePlanButton()
	{
		PlanView planView = FindObjectOfType<PlanView>();
		Button editButton = planView.EditButton;
		RectTransform planTransform = (RectTransform)planView.transform;
		CollapsableContentHolder collapsable = planView.GetComponent<CollapsableContentHolder>();

		// Holds the last expanded state seen, so the arrow moves only when it flips. When
		// collapsed, the arrow points at the plan to expand it; when expanded, at the edit button.
		// Starting at true means an arrow appears at once only if the plan starts collapsed.
		bool previouslyExpanded = true;

		DisableAllOtherEnabledButtons(planTransform.GetComponentInChildren<Button>(), editButton, SkipButton);

		ShowTutorialPanelQuick(5, 0.5f, 0.25f);

		while (MenuNavigator.CurrentMenu != MenuType.LessonPlan)
		{
			if (!collapsable.Expanded && previouslyExpanded)
			{
				ShowArrowQuick(planTransform, ArrowDirection.Right, ArrowDirection.Left);
				previouslyExpanded = false;
			}
			else if (collapsable.Expanded && !previouslyExpanded)
			{
				ShowArrowQuick(editButton.transform, ArrowDirection.Left, ArrowDirection.Right);
				previouslyExpanded = true;
			}

			yield return null;
		}

		HideArrowPanelAndReEnableButtons();
		yield return new WaitForSeconds(1f);
	}

	[UsedImplicitly]
	private IEnumerator PlanChange()
	{
		DisableAllOtherEnabledButtons(SkipButton);

		ShowTutorialPanelQuick(6, 0.5f);

		while (TutorialPanelVisible) yield return null;

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator SelectMethod()
	{
		LessonPlanPanel planPanel = FindObjectOfType<LessonPlanPanel>();

		// Empties the flow view before the player is asked to pick a method.
		planPanel.LessonFlowView.ClearFlow();

		Button method = planPanel.LessonMethodContent.GetChild(0).GetComponent<Button>();

		DisableAllOtherEnabledButtons(method, SkipButton);

		ShowTutorialPanelQuick(12, 0.75f);
		ShowArrowQuick(method.transform, ArrowDirection.Right, ArrowDirection.Left);

		bool done = false;
		// Replaces onClick with a fresh event whose only listener marks the step done and then
		// invokes the original event. The click still does its usual work, and _restoreOnClick
		// lets Stop put the original back if the tutorial ends first.
		Button.ButtonClickedEvent onClick = method.onClick;
		method.onClick = new Button.ButtonClickedEvent();
		_restoreOnClick = () => method.onClick = onClick;
		method.onClick.AddListener(() =>
		{
			done = true;
			onClick.Invoke();
		});

		while (!done)
			yield return null;

		// Original handlers go back once the click has been seen.
		method.onClick = onClick;
		_restoreOnClick = null;

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator AddMethod()
	{
		MobileLessonFlowView flow = FindObjectOfType<MobileLessonFlowView>();
		Button method = FindObjectOfType<MobileEventView>().EventHolder.GetChild(0).GetComponent<Button>();

		DisableAllOtherEnabledButtons(method, SkipButton);

		ShowTutorialPanelQuick(13);
		ShowArrowQuick(method.transform, ArrowDirection.Up, ArrowDirection.Down);

		// Slides the reference point from the method button down to the flow's y over 2 s, looping
		// without end (-1); it runs until a lecture action exists.
		Tweener tweener = ArrowReferencePoint.DOMoveY(flow.transform.position.y, 2f)
		                                     .SetEase(Ease.Linear)
		                                     .SetLoops(-1);

		while (InterLevelData.EditorGameState.Scenario.Flow.LectureActions.Count == 0) yield return null;

		// Kill(false) stops the tween where it is rather than jumping to its end value.
		tweener.Kill(false);
		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator RevealActivityTime()
	{
		// The flow element created in the previous step, found by type.
		MobileLessonFlowElement element = FindObjectOfType<MobileLessonFlowElement>();

		DisableAllOtherEnabledButtons(SkipButton);

		ShowTutorialPanelQuick(14);
		ShowArrowQuick(element.transform, ArrowDirection.Up, ArrowDirection.Down);

		while (MobileTimeHandler.SelectedElement != element) yield return null;

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator AdjustActivityTime()
	{
		MobileLessonFlowElement element = FindObjectOfType<MobileLessonFlowElement>();
		MobileTimeHandler timeHandler = FindObjectOfType<MobileTimeHandler>();

		DisableAllOtherEnabledButtons(SkipButton);

		ShowTutorialPanelQuick(15);
		ShowArrowQuick(timeHandler.TimeCursor.transform, ArrowDirection.Up, ArrowDirection.Down);
		// Starts the reference point 30 units left, then yo-yos its anchored x to +30 every 0.5 s,
		// so the arrow swings sideways over the cursor.
		ArrowReferencePoint.anchoredPosition = Vector2.left * 30;
		Tweener tweener = ArrowReferencePoint.DOAnchorPosX(30, 0.5f)
		                                     .SetLoops(-1, LoopType.Yoyo);

		// The step ends once the duration has moved by at least 1 unit: 20 to 20.6 keeps waiting,
		// 20 to 21 ends it.
		float initDuration = element.Lesson.BaseAction.Duration;

		while (Mathf.Abs(initDuration - element.Lesson.BaseAction.Duration) < 1) yield return null;

		tweener.Kill(false);

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator ApplyChanges()
	{
		LessonPlanPanel planPanel = FindObjectOfType<LessonPlanPanel>();

		DisableAllOtherEnabledButtons(planPanel.ConfirmButton, SkipButton);

		ShowTutorialPanelQuick(16);
		ShowArrowQuick(planPanel.ConfirmButton.transform, ArrowDirection.Left, ArrowDirection.Right);

		// Here the replacement listener only sets done and does not invoke the original event, so
		// this click does not run the confirm handlers; they are put back after the click.
		Button.ButtonClickedEvent onClick = planPanel.ConfirmButton.onClick;
		planPanel.ConfirmButton.onClick = new Button.ButtonClickedEvent();
		_restoreOnClick = () => planPanel.ConfirmButton.onClick = onClick;
		bool done = false;
		planPanel.ConfirmButton.onClick.AddListener(() => { done = true; });

		while (!done)
			yield return null;

		planPanel.ConfirmButton.onClick = onClick;
		_restoreOnClick = null;

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator DiscardChanges()
	{
		LessonPlanPanel planPanel = FindObjectOfType<LessonPlanPanel>();

		DisableAllOtherEnabledButtons(planPanel.DiscardButton, SkipButton);

		ShowTutorialPanelQuick(17);
		// The step waits for the menu to become Plan again.
		ShowArrowQuick(planPanel.DiscardButton.transform, ArrowDirection.Left, ArrowDirection.Right);

		
		while (MenuNavigator.CurrentMenu != MenuType.Plan) yield return null;

		HideArrowPanelAndReEnableButtons();
		yield return new WaitForSeconds(1f);
	}

	[UsedImplicitly]
	private IEnumerator StudentsPanel()
	{
		CollapsableContentHolder studentsCollapsable = FindObjectOfType<StudentsAndLayoutView>().GetComponent<CollapsableContentHolder>();

		DisableAllOtherEnabledButtons(studentsCollapsable.GetComponentInChildren<Button>(), SkipButton);

		ShowArrowQuick(studentsCollapsable.transform, ArrowDirection.Right, ArrowDirection.Left);
		ShowTutorialPanelQuick(7, 0.5f, 0.25f);

		while (!studentsCollapsable.Expanded) yield return null;

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator StudentsDetails()
	{
		// Targets the first StudentEntry found under the students view.
		CollapsableContentHolder student = FindObjectOfType<StudentsAndLayoutView>().GetComponentInChildren<StudentEntry>().GetComponent<CollapsableContentHolder>();

		DisableAllOtherEnabledButtons(student.GetComponentInChildren<Button>(), SkipButton);

		ShowArrowQuick(student.transform, ArrowDirection.Right, ArrowDirection.Left);
		ShowTutorialPanelQuick(8, 0.5f, 0.25f);

		while (!student.Expanded) yield return null;

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator LayoutInfo()
	{
		Transform layout = FindObjectOfType<StudentsAndLayoutView>().LayoutImage.transform;

		DisableAllOtherEnabledButtons(SkipButton);

		ShowArrowQuick(layout, ArrowDirection.Left, ArrowDirection.Right);
		ShowTutorialPanelQuick(9, 0.5f, 0.25f);

		while (TutorialPanelVisible) yield return null;

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator StartButton()
	{
		DisableAllOtherEnabledButtons(MenuNavigator.NextButton, SkipButton);

		ShowTutorialPanelQuick(10, 0.5f);
		ShowArrowQuick(MenuNavigator.NextButton.transform, ArrowDirection.Left, ArrowDirection.Right);

		bool done = false;
		// As in ApplyChanges, the next button's own handlers do not run on the tutorial click;
		// they come back afterward.
		Button.ButtonClickedEvent onClick = MenuNavigator.NextButton.onClick;
		MenuNavigator.NextButton.onClick = new Button.ButtonClickedEvent();
		_restoreOnClick = () => MenuNavigator.NextButton.onClick = onClick;
		MenuNavigator.NextButton.onClick.AddListener(() => { done = true; });

		while (!done)
			yield return null;

		MenuNavigator.NextButton.onClick = onClick;
		_restoreOnClick = null;

		HideArrowPanelAndReEnableButtons();
	}

	[UsedImplicitly]
	private IEnumerator Fin()
	{
		// Moves straight to ReadyToPlay before the closing message is shown.
		Plugins.Scripts.UI.Mobile.MenuNavigator.Proceed(true, MenuType.ReadyToPlay);
		DisableAllOtherEnabledButtons(SkipButton);

		ShowTutorialPanelQuick(11, 0.5f);

		while (TutorialPanelVisible) yield return null;
		// No arrow is shown in this step, so only the panel and buttons need restoring.
		HideTutorialPanel();
		ReEnableDisabledButtons();
	}

	#endregion

	/// <summary>
	/// However the tutorial stops (Skip, or another tutorial taking its place), a click handler
	/// swapped out by the running step is put back.
	/// </summary>
	public override void Stop()
	{
		base.Stop();
		// Does nothing when no step has a button swapped.
		_restoreOnClick?.Invoke();
		_restoreOnClick = null;
	}

	/// <summary>
	/// Tears down the arrow, panel and disabled buttons, stops the tutorial, then goes to
	/// ReadyToPlay unless already there, the same menu Fin leads to.
	/// </summary>
	protected override void SkipTutorial()
	{
		HideArrowPanelAndReEnableButtons();
		Stop();
		if (MenuNavigator.CurrentMenu != MenuType.ReadyToPlay) MenuNavigator.Proceed(true, MenuType.ReadyToPlay);
	}
}
