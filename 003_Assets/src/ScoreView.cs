/*
 * Fills an end-of-lesson report screen from an EndGameReport and also drives a separate
 * tutorial-completion screen. SetResults stores the report, splits its action results into teacher
 * and student arrays, and maps snapshots by student id; then each Fill method reads those fields
 * to build the header, charts, evaluation list and video preview, so they must be set first. Both
 * the classroom and the per-student graph go through InitializeMindParametersGraph, whose sprite
 * callbacks and tooltip read the report and currentStudentActions when the graph draws or hovers.
 * Button callbacks handle saving, video playback and leaving the scene, and a static loader reads
 * a report file that starts with a length header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using LitJson;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary.AISettingsNamespace.Reasoner;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Actions = Assets.Scripts.Actions;
using Managers = Assets.Scripts.Managers;

// ReSharper disable once InconsistentNaming
public class ScoreView : UIElement
{
	public enum SliderValueColors
	{
		Red,
		Yellow,
		Green
	}

	[Header("General Variables")] 
	public ScrollRect ScrollView;
	public Transform PanelContainer;
	public RectTransform ScrollableAreaViewport;
	public Transform TutorialPanelContainer;
	
	//Images of tutorial complete star
	public Sprite YellowSpriteFront;
	public Sprite YellowSpriteBack;
	public Sprite RedSpriteFront;
	public Sprite RedSpriteBack;
	public Sprite GreenSpriteFront;
	public Sprite GreenSpriteBack;
	
	public Button ScenariosButton;
	public Button MenuButton;

	[Header("Tutorial Variables")]
	public List<Transform> Panels;
	public List<Animator> CompletedImages;

	[Header("Header Variables")]
	public Text UserName;
	public Text DateTimeText;
	public Text ScenarioNameText;
	public Text ScoreText;
	public Text TeacherGreetingText;
	public Transform SaveReportButton;
	public ScoreViewSavePanel SavePanel;

	[Header("Classroom Parameters Variables")]
	public WMG_Axis_Graph ClassroomParamsGraph;
	public WMG_Series ClassroomParamsLessonMethods;
	public WMG_Series ClassroomParamsConcentration;
	public WMG_Series ClassroomParamsEnjoyment;
	public WMG_Series ClassroomParamsKnowledge;

	[Header("Tech Analysis Variables")]
	public WMG_Pie_Graph techAnalysisGraph;
	public Text noMissionsText;
	public GameObject piePanel;
	public Text completedMissionsText;
	public Text failedMissionsText;
	
	[Header("Student Parameters Variables")]
	public StudentTabView StudentTabView;
	public WMG_Axis_Graph StudentParamsGraph;
	public WMG_Series StudentParamsLessonMethods;
	public WMG_Series StudentParamsStudentActions;
	public WMG_Series StudentParamsConcentration;
	public WMG_Series StudentParamsEnjoyment;
	public WMG_Series StudentParamsKnowledge;
	
	[Header("Pedagogical Evaluation Variables")]
	public GameObject LessonActionPrefab;
	public RectTransform LessonActionsParent;
	
	[Header("Video Playback Variables")]
	public VideoPlayer VideoPlayer;
	public RawImage VideoPlayerTargetImage;
	public GameObject VideoPlayerArea;
	public Text VideoInfoText;
	public Image VideoPlayImage;
	
	[Header("Panel Spectator Variables")]
	public Transform PanelSpectatorTransform;
	public Transform WaitingText;
	public Transform ScrollViewSpectatorContent;
	public Transform OkButton;

	private Student currentStudent;
	
	/// <summary>
	/// Set only by SetResults; every Fill method, graph callback and tooltip reads it, so none of
	/// them may run before SetResults.
	/// </summary>
	private EndGameReport report;
	/// <summary>
	/// Teacher results with a None outcome are kept here and filtered out later wherever they are
	/// used.
	/// </summary>
	private TeacherActionResult[] teacherActions;
	private StudentActionResult[] studentActions;
	/// <summary>
	/// Keyed by student id; the student graph looks it up by desk number, so the two must match.
	/// </summary>
	private Dictionary<int, List<SerializableVector3>> studentToSnapshots;
	/// <summary>
	/// Filled when a student is clicked: that student's own actions first, then teacher actions
	/// aimed at them, in that order. Graph point indices and the bar callback index straight into
	/// this list.
	/// </summary>
	private List<ActionResult> currentStudentActions = new List<ActionResult>();
	
	//Panel methods

	private void Awake()
	{
		// Identifies this panel to the UIElement base as the score panel.
		Type = PanelTypes.Score;
	}

	private void Update()
	{
		// The video is copied onto a RawImage by hand each frame, and only while the video area is
		// shown.
		if (VideoPlayerArea != null && VideoPlayerArea.activeSelf)
		{
			VideoPlayerTargetImage.texture = VideoPlayer.texture;
		}
	}
	
	public void SetResults(EndGameReport report, bool showSaveButton)
	{
		// A spectator client never stores a report, so none of the sections are filled for it.
		if (KarmaNetwork.IsSpectator) return;
		this.report = report;
		// OfType splits the mixed result list by runtime type; results of other types land in
		// neither array.
		this.teacherActions = report.LectureResult.ActionResults.OfType<TeacherActionResult>().ToArray();
		this.studentActions = report.LectureResult.ActionResults.OfType<StudentActionResult>().ToArray();
		SaveReportButton.gameObject.SetActive(showSaveButton);
		
		this.studentToSnapshots = new Dictionary<int, List<SerializableVector3>>();
		
		// If two holders share a StudentId, the later one overwrites the earlier.
		foreach (StudentSnapshotHolder snapshot in report.LectureResult.StudentSnapshots)
		{
			this.studentToSnapshots[snapshot.StudentId] = snapshot.Snapshots;
		}
	
		//Initialize panels visibility
		PanelContainer.gameObject.SetActive(true);
		TutorialPanelContainer.gameObject.SetActive(false);
		
		//Initialize panels
		FillHeaderInfo();
		FillClassroomParametersSection();
		FillTechAnalysisSection();
		FillStudentParametersSection();
		FillPedagogicalEvaluationSection();
		FillVideoPlaybackSection();
		
		//Initialize spectator section
		if (KarmaNetwork.IsConnected && PhotonNetwork.playerList.Where(KarmaNetwork.GetActiveSpec).ToList().Count != 0)
		{
			PanelSpectatorTransform.gameObject.SetActive(true);
		}
		else
		{
			PanelSpectatorTransform.gameObject.SetActive(false);
		}

		// A vertical normalized position of 1 scrolls the report back to its top.
		ScrollView.verticalNormalizedPosition = 1;
		
		StartCoroutine(DelayedInitializations());
	}

	/// <summary>
	/// Shows only the tutorial container; the report sections are not filled on this path.
	/// </summary>
	public void SetResultsTutorial(int completedTutorialCount)
	{
		//Initialize panels visibility
		PanelContainer.gameObject.SetActive(false);
		TutorialPanelContainer.gameObject.SetActive(true);

		StartCoroutine(InitializeTutorialPanel(completedTutorialCount));
	}

	//Delayed inits
	
	private IEnumerator DelayedInitializations()
	{
		// Preparing, then playing, seeking and pausing leaves a still frame on screen as a preview
		// without starting playback.
		VideoPlayer.Prepare();

		// Polled once per frame until the player reports ready.
		while (!VideoPlayer.isPrepared)
		{
			yield return null;
		}

		VideoPlayer.Play();
		VideoPlayer.frame = 2;
		VideoPlayer.Pause();
	}
	
	//Initialize section methods
	
	// Header logic
	private void FillHeaderInfo()
	{
		UserName.text = report.Username;
		DateTimeText.text = report.Date;
		ScenarioNameText.text = report.ScenarioName;
		// Shows the score followed by "/100", e.g. 72 becomes "72/100".
		ScoreText.text = string.Concat(report.LectureResult.Score, "/100");
	}
	
	// 1. Classroom Parameters Logic  
	private void FillClassroomParametersSection()
	{
		// The classroom graph keeps every third teacher snapshot and has no student-action series,
		// so null is passed for it.
		InitializeMindParametersGraph(3, report.LectureResult.TeacherSnapshots,
			ClassroomParamsGraph, ClassroomParamsLessonMethods,
			null, ClassroomParamsConcentration, ClassroomParamsEnjoyment, ClassroomParamsKnowledge);
		ClassroomParamsGraph.yAxis.AxisTitleString = Localizer.Instance.GetString(StringId.X_Classroom);
	}

	// 2. Tech Analysis Logic
	private void FillTechAnalysisSection()
	{
		techAnalysisGraph.Init();
		// Both lists start with a newline and each entry ends with one, so entries stack line by
		// line.
		failedMissionsText.text = "\n";
		completedMissionsText.text = "\n";

		// Slice 0 holds the successful count and slice 1 the failed count, matching the order of
		// the list below.
		techAnalysisGraph.sliceLabels[0] = Localizer.Instance.GetString(StringId.epeda_sosta);
		techAnalysisGraph.sliceLabels[1] = Localizer.Instance.GetString(StringId.epeda_aporia);

		int successfulMissionCount = 0;
		int failedMissionCount = 0;

		foreach (TeacherLectureActionResult result in report.LectureResult.ActivityResults)
		{
			// Only activities that require a tech action are counted.
			if (!result.TechActionRequired) continue;
			// Start and finish times are divided by 6 before they are put into the localized
			// interval string.
			string timeInterval = Localizer.Instance.GetString(StringId.ovma_xronou, result.StartTime / 6, result.FinishTime / 6);
			string techMissionName = Localizer.Instance.GetString(result.ActionStringId);
			string techTableString;

			// LectureFailed is tested before the tech state, so a failed activity counts as failed
			// whatever state it reached. An activity that neither failed nor reached
			// CompletedBoard or CompletedTablet is counted nowhere.
			if (result.ActionResult == Actions.TeacherExecutableActionResult.LectureFailed)
			{
				failedMissionCount++;
				techTableString = timeInterval + " " + techMissionName + "\n";
				failedMissionsText.text += techTableString;
			}
			else if (result.TechState == Actions.LectureTechState.CompletedBoard)
			{
				successfulMissionCount++;
				techTableString = timeInterval + " " + techMissionName + Localizer.Instance.GetString(StringId.epitixi_ekxorisi) + "\n";
				completedMissionsText.text += techTableString;
			}
			else if (result.TechState == Actions.LectureTechState.CompletedTablet)
			{
				successfulMissionCount++;
				techTableString = timeInterval + " " + techMissionName + Localizer.Instance.GetString(StringId.epitixi_odigiakos) + "\n";
				completedMissionsText.text += techTableString;
			}
		}

		// The pie shows only when at least one mission was counted; otherwise the no-missions text
		// replaces it.
		if (failedMissionCount + successfulMissionCount > 0)
		{
			noMissionsText.gameObject.SetActive(false);
			piePanel.SetActive(true);

			List<float> list = new List<float>(2);
			list.Add(successfulMissionCount);
			list.Add(failedMissionCount);

			techAnalysisGraph.sliceValues.SetList(list);
		}
		else
		{
			noMissionsText.gameObject.SetActive(true);
			piePanel.SetActive(false);
		}
	}

	//3. Student Parameters Logic
	private void FillStudentParametersSection()
	{
		StudentTabView.Init(report.Classroom);
		
		// The bar series are emptied and their sprite callbacks removed, so the student graph has
		// no bars until a student is picked.
		StudentParamsLessonMethods.pointValues.Clear();
		StudentParamsLessonMethods.PointSpriteUpdated -= MindParametersGraphUpdateLessonMethods;
		
		StudentParamsStudentActions.pointValues.Clear();
		StudentParamsStudentActions.PointSpriteUpdated -= MindParametersGraphUpdateStudentActions;
		
		StudentTabView.OnClickedStudent += student =>
		{
			// Clicking the student already shown does nothing, which avoids rebuilding the graph.
			if (currentStudent == student) return;
			
			currentStudent = student;

			currentStudentActions.Clear();
			foreach (StudentActionResult studentAction in studentActions)
			{
				if(studentAction.StudentId == student.DeskNumber)
				{
					currentStudentActions.Add(studentAction);
				}
			}
			foreach (TeacherActionResult teacherAction in teacherActions)
			{
				// Teacher actions with a None outcome are left off the student's timeline.
				if(teacherAction.ActionResult == Actions.TeacherExecutableActionResult.None) continue;
				if(teacherAction.TargetStudentIds.Contains(student.DeskNumber))
				{
					currentStudentActions.Add(teacherAction);
				}
			}
				
			// currentStudentActions must be rebuilt before this call, because the graph sizes the
			// action series from it. The student graph keeps every sixth snapshot, and a desk
			// number missing from the dictionary throws KeyNotFoundException.
			InitializeMindParametersGraph(6, studentToSnapshots[student.DeskNumber],
				StudentParamsGraph, StudentParamsLessonMethods, StudentParamsStudentActions,
				StudentParamsConcentration, StudentParamsEnjoyment, StudentParamsKnowledge);
		};
	}

	//4. Pedagogical Evaluation Logic
	private void FillPedagogicalEvaluationSection()
	{
		// Clears the entries from an earlier report before new ones are added.
		foreach (Transform child in LessonActionsParent)
			Destroy(child.gameObject);

		// Populate merged actions enumeration - single mission, post conditions failed / succeded 
		IEnumerable<TeacherActionResult> mergedActions = teacherActions.Where(s => s.ActionResult != Actions.TeacherExecutableActionResult.None);
		// Merges activity results with the teacher actions that had an outcome and sorts them by
		// start time. OrderBy is stable, so results with equal start times keep this concatenation
		// order.
		IEnumerable<TeacherActionResult> result = report.LectureResult.ActivityResults
											.OfType<TeacherActionResult>()
											.Concat(mergedActions)
											.OrderBy(s => s.StartTime);

		foreach (TeacherActionResult action in result)
		{
			string timeInterval, mission, missionResultText, motivationText;

			// The exact-type test sends plain teacher action results to the mission branch; any
			// subtype goes to the activity branch and is cast to TeacherLectureActionResult.
			if (action.GetType() == typeof(TeacherActionResult))
			{
				//Check TeacherActionResult type result (Success / Failure) 
				string missionName = Localizer.Instance.GetString(KarmaUtils.ToStringId(System.Type.GetType(action.TargetActionType)));
				timeInterval = Localizer.Instance.GetString(StringId.xroniki_stigmi, (action.StartTime / 6).ToString());
				mission = Localizer.Instance.GetString(StringId.apostoli) + ": " + missionName;
				missionResultText = Localizer.Instance.GetString(StringId.EpidiwxeEpityxia_k, missionName, Localizer.Instance.GetString(action.ActionStringId));

				// A correct result gets only a success text. Every other outcome adds a line from
				// Richnei and then a bulleted list of the conditions that would have counted as
				// correct.
				if (action.ActionResult == Actions.TeacherExecutableActionResult.DealedCorrectly)
				{
					motivationText = Localizer.Instance.GetString(StringId.Epityxia);
				}
				else
				{
					if (action.ActionResult == Actions.TeacherExecutableActionResult.DealedWrong)
					{
						motivationText = Localizer.Instance.GetString(StringId.Apotixia);
					}
					else // could be LectureFailed
					{
						motivationText = Localizer.Instance.GetString(StringId.Miepityxia);
					}

					motivationText += " " + Localizer.Instance.GetString(StringId.Richnei);
					motivationText += "\n\n";

					// The action type is rebuilt from its stored name and looked up in the
					// reasoner data; a type with no entry shows "---" instead of a list.
					if (Managers.AiManager.SimpleReasonerData.ActionDictionary.TryGetValue(System.Type.GetType(action.TargetActionType), out SimpleReasonerDataObject actionImportance))
					{
						foreach (KeyValuePair<string, int> postcondition in actionImportance.CorrectDealDictionary)
						{
							try
							{
								// Keeps only the text after the last dot, e.g. "A.B.Name" gives
								// "Name", and a key with no dot is used whole. That text must
								// parse as a StringId name.
								int startIndex = postcondition.Key.LastIndexOf('.');
								startIndex = (startIndex < 0) ? 0 : startIndex + 1;
								motivationText += "- " + Localizer.Instance.GetString((StringId) Enum.Parse(typeof(StringId), postcondition.Key.Substring(startIndex))) + "\n";
							}
							catch //Compatibility with new scenarios
							{
								//ignored
							}
						}
					}
					else
					{
						motivationText += "---";
					}
				}
			}
			else //Check if lecture activity is success / failure (LectureFailed)
			{
				TeacherLectureActionResult activityResult = (TeacherLectureActionResult)action;
				Type activityType = System.Type.GetType(activityResult.Type);
				timeInterval = Localizer.Instance.GetString(StringId.ovma_xronou, action.StartTime / 6, action.FinishTime / 6);
				mission = Localizer.Instance.GetString(action.ActionStringId);
				missionResultText = activityResult.Text;

				// Checked in order and the first assignable type wins, so a type deriving from two
				// listed types takes the earlier text.
				if (typeof(Actions.TeacherIntroQuestionExecutable).IsAssignableFrom(activityType)
				    || typeof(Actions.TeacherIntroDailyLifeExecutable).IsAssignableFrom(activityType)
				    || typeof(Actions.TeacherIntroHistoryExecutable).IsAssignableFrom(activityType))
				{
					motivationText = Localizer.Instance.GetString(StringId.DialogosDomis);
				}
				else if (typeof(Actions.TeacherIntroNoWarmupExecutable).IsAssignableFrom(activityType))
				{
					motivationText = Localizer.Instance.GetString(StringId.ApousiaDomis);
				}
				else if (typeof(Actions.TeacherMidEbookExecutable).IsAssignableFrom(activityType))
				{
					motivationText = Localizer.Instance.GetString(StringId.Eewkw);
				}
				else if (typeof(Actions.TeacherMidConcreteExecutable).IsAssignableFrom(activityType))
				{
					motivationText = Localizer.Instance.GetString(StringId.Energeiakoi);
				}
				else if (typeof(Actions.TeacherMidAbstractExecutable).IsAssignableFrom(activityType))
				{
					motivationText = Localizer.Instance.GetString(StringId.Symbolikoi);
				}
				else if (typeof(Actions.TeacherMidBookExecutable).IsAssignableFrom(activityType))
				{
					motivationText = Localizer.Instance.GetString(StringId.Binteo);
				}
				else if (typeof(Actions.TeacherOutroQuizExecutable).IsAssignableFrom(activityType))
				{
					motivationText = Localizer.Instance.GetString(StringId.Anakefalaiosi);
				}
				else if (typeof(Actions.TeacherOutroHomeworkExecutable).IsAssignableFrom(activityType))
				{
					motivationText = Localizer.Instance.GetString(StringId.EkdosiKatDoma);
				}
				else
				{
					motivationText = "---";
				}

				// For tech activities an outcome line is appended; as in the tech section, failure
				// is tested before the tech state.
				if (activityResult.TechActionRequired)
				{
					if (activityResult.ActionResult == Actions.TeacherExecutableActionResult.LectureFailed)
					{
						motivationText += "\n\n" + Localizer.Instance.GetString(StringId.TehnologikiPeditxia);
					}
					else if(activityResult.TechState == Actions.LectureTechState.CompletedBoard)
					{
						motivationText += "\n\n" + Localizer.Instance.GetString(StringId.TehnologikiEpityxiaPinaka);
					}
					else if(activityResult.TechState == Actions.LectureTechState.CompletedTablet)
					{
						motivationText += "\n\n" + Localizer.Instance.GetString(StringId.TehnologikiEpityxiaTablet);
					}
				}
			}

			// One prefab entry is created per merged result, in sorted order.
			ScorePanelActionEntry item = Instantiate(LessonActionPrefab, LessonActionsParent).GetComponent<ScorePanelActionEntry>();
			item.Init(timeInterval, mission, missionResultText, motivationText);
		}
	}

	//5. Video Playback Logic
	private void FillVideoPlaybackSection()
	{
		// With no path, or no file at that path, the whole video area is hidden and the player
		// gets no URL.
		if (string.IsNullOrEmpty(report.SavedVideoPath) || !File.Exists(report.SavedVideoPath))
		{
			VideoPlayerArea.SetActive(false);
			return;
		}
		
		// Backslashes become forward slashes so a Windows path forms a valid file URL.
		VideoPlayer.url = "file://" + report.SavedVideoPath.Replace('\\', '/');
		VideoInfoText.text = Localizer.Instance.GetString(StringId.Video_FileLocation, report.SavedVideoPath);

		LayoutElement viewerSize = VideoPlayerTargetImage.GetComponent<LayoutElement>();

		Rect rect = ScrollableAreaViewport.rect;
		// Height is the smaller of 85% of the viewport height and the height that keeps the
		// screen's aspect at viewport width; width then follows the screen aspect. E.g. viewport
		// 1000x800 on a 1920x1080 screen: min(680, 562.5) = 562.5 high and 1000 wide.
		float height = Mathf.Min(rect.height * 0.85f, rect.width * Screen.height / Screen.width);
		float width = Screen.width * height / Screen.height;
		viewerSize.preferredWidth = width;
		viewerSize.preferredHeight = height;
	}

	//GenericMethods for filling mind parameters graphs (Classroom and Student params)
	
	private void InitializeMindParametersGraph(int xAxisStepSize, List<SerializableVector3> mindPoints,
		WMG_Axis_Graph graph, WMG_Series lessonMethodsSeries, WMG_Series studentActionsSeries,
		WMG_Series concentrationSeries, WMG_Series enjoymentSeries, WMG_Series knowledgeSeries)
	{
		graph.Init();
		graph.xAxis.AxisTitleString = Localizer.Instance.GetString(StringId.X_TimeXAxes);
		concentrationSeries.seriesName = Localizer.Instance.GetString(StringId.Concentration);
		enjoymentSeries.seriesName = Localizer.Instance.GetString(StringId.Enjoyment);
		knowledgeSeries.seriesName = Localizer.Instance.GetString(StringId.Knowledge);

		var original = mindPoints;
		// Integer division drops the remainder, e.g. 25 snapshots with step 6 give 4 points taken
		// from indices 0, 6, 12 and 18.
		var reducedPointsCount = original.Count / xAxisStepSize;
		var reduced = new List<Vector3>(reducedPointsCount);
		for (int i = 0; i < reducedPointsCount; i++)
		{
			reduced.Add(original[i * xAxisStepSize]);
		}

		var concentration = new List<Vector2>(reduced.Count);
		var enjoyment = new List<Vector2>(reduced.Count);
		var knowledge = new List<Vector2>(reduced.Count);
		for (var i = 0; i < reduced.Count; i++)
		{
			// Each snapshot vector packs concentration in x, enjoyment in y and knowledge in z,
			// plotted against the reduced point index.
			concentration.Add(new Vector2(i, reduced[i].x));
			enjoyment.Add(new Vector2(i, reduced[i].y));
			knowledge.Add(new Vector2(i, reduced[i].z));
		}

		concentrationSeries.pointValues.Clear();
		concentrationSeries.pointValues.SetList(concentration);

		enjoymentSeries.pointValues.Clear();
		enjoymentSeries.pointValues.SetList(enjoyment);

		knowledgeSeries.pointValues.Clear();
		knowledgeSeries.pointValues.SetList(knowledge);
	
		// One placeholder point per activity; its value does not matter, because the sprite
		// callback moves and sizes each point to that activity's span.
		var lessonMethods = new List<Vector2>(report.LectureResult.ActivityResults.Count);
		for (var i = 0; i < report.LectureResult.ActivityResults.Count; i++)
		{
			lessonMethods.Add(new Vector2(i, i));
		}
		
		lessonMethodsSeries.pointValues.Clear();
		lessonMethodsSeries.pointValues.SetList(lessonMethods);
		// Removing the handler before adding it keeps one subscription when the graph is rebuilt
		// for another student.
		lessonMethodsSeries.PointSpriteUpdated -= MindParametersGraphUpdateLessonMethods;
		lessonMethodsSeries.PointSpriteUpdated += MindParametersGraphUpdateLessonMethods;

		if (studentActionsSeries != null)
		{
			var studentActions = new List<Vector2>(currentStudentActions.Count);
			for (var i = 0; i < currentStudentActions.Count; i++)
			{
				studentActions.Add(new Vector2(i, i));
			}
				
			studentActionsSeries.pointValues.Clear();
			studentActionsSeries.pointValues.SetList(studentActions);
			studentActionsSeries.PointSpriteUpdated -= MindParametersGraphUpdateStudentActions;
			studentActionsSeries.PointSpriteUpdated += MindParametersGraphUpdateStudentActions;
		}
		
		graph.tooltipDisplaySeriesName = false;
		// The tooltip matches the hovered node to its point index by scanning the series' point
		// objects, then looks up the matching activity or student action by that index.
		graph.theTooltip.tooltipLabeler = (series, node) =>
		{
			if (series == lessonMethodsSeries)
			{
				int i = -1;
				for (int j = 0; j < series.pointValues.Count; j++)
				{
					if (series.getPoints()[j].GetComponent<WMG_Node>() == node)
					{
						i = j;
						break;
					}
				}
			
				var result = report.LectureResult.ActivityResults[i];
				return Util.TimeFormat(result.StartTime) + " - " + Util.TimeFormat(result.FinishTime) + ": " + Localizer.Instance.GetString(result.ActionStringId);
			}

			if (series == studentActionsSeries)
			{
				int i = -1;
				for (int j = 0; j < series.pointValues.Count; j++)
				{
					if (series.getPoints()[j].GetComponent<WMG_Node>() == node)
					{
						i = j;
						break;
					}
				}

				if (i == -1)
				{
					return string.Empty;
				}
				
				var result = currentStudentActions[i];
				// Teacher results that name a target action show that action and the outcome; any
				// other result shows just its time and action text.
				if (result is TeacherActionResult teacherResult && !string.IsNullOrEmpty(teacherResult.TargetActionType))
				{
					string correctnessType;
					if (teacherResult.ActionResult == Actions.TeacherExecutableActionResult.DealedCorrectly)
					{
						correctnessType = Localizer.Instance.GetString(StringId.epeda_sosta);
					}
					else if (teacherResult.ActionResult == Actions.TeacherExecutableActionResult.DealedWrong)
					{
						correctnessType = Localizer.Instance.GetString(StringId.epeda_aporia);
					}
					else if (teacherResult.ActionResult == Actions.TeacherExecutableActionResult.DealingIgnored)
					{
						correctnessType = Localizer.Instance.GetString(StringId.epeda_hxohsh);
					}
					else
					{
						correctnessType = "___";
					}

					return Util.TimeFormat(result.StartTime) + ": " +
					       Localizer.Instance.GetString(StringId.EpidiwxeEpityxia_k,
						       Localizer.Instance.GetString(KarmaUtils.ToStringId(System.Type.GetType(teacherResult.TargetActionType))),
						       Localizer.Instance.GetString(teacherResult.ActionStringId)) + " (" + correctnessType + ")";
				}

				return Util.TimeFormat(result.StartTime) + ": " + Localizer.Instance.GetString(result.ActionStringId);
			}
			
			Vector2 value = series.getNodeValue(node);
			// Converts the reduced index back to a time on a 0..240 scale, e.g. with 4 points the
			// last index 3 maps to 3*240/3 = 240.
			return series.seriesName + " (" + Util.TimeFormat((int)(value.x * 240f / (reducedPointsCount - 1))) + ", " + value.y + ")";
		};
	}

	/// <summary>
	/// Turns an activity's placeholder point into a translucent band on the graph. Times are taken
	/// as fractions of 240: start 60 and finish 120 on an 800-wide area give a band centred at 300
	/// and 200 wide.
	/// </summary>
	private void MindParametersGraphUpdateLessonMethods(WMG_Series series, GameObject pointObject, int pointIndex)
	{
		var result = report.LectureResult.ActivityResults[pointIndex];
		var rectTransform = (RectTransform)pointObject.transform;
		var totalArea = ((RectTransform)series.theGraph.graphAreaBoundsParent.transform).sizeDelta;
		var time = new Vector2(result.StartTime / 240f, result.FinishTime / 240f);
		var anchoredPosition = new Vector2(totalArea.x * 0.5f * (time.y + time.x), totalArea.y * 0.5f);
		var sizeDelta = new Vector2(totalArea.x * (time.y - time.x), totalArea.y);
		rectTransform.anchoredPosition = anchoredPosition;
		rectTransform.sizeDelta = sizeDelta;
		var color = (Color)result.TimelineColor;
		// An alpha of 0.25 keeps the parameter lines visible through the bands.
		color.a = 0.25f;
		rectTransform.GetComponent<Image>().color = color;
	}
	
	/// <summary>
	/// Draws each student-side action as a 3-unit-wide orange marker at StartTime/240 of the graph
	/// width.
	/// </summary>
	private void MindParametersGraphUpdateStudentActions(WMG_Series series, GameObject pointObject, int pointIndex)
	{
		// Indices past the current list are ignored, since the series can draw points before the
		// list matches it.
		if (pointIndex >= currentStudentActions.Count)
		{
			return;
		}
		
		var result = currentStudentActions[pointIndex];
		var rectTransform = (RectTransform)pointObject.transform;
		var totalArea = ((RectTransform)series.theGraph.graphAreaBoundsParent.transform).sizeDelta;
		var anchoredPosition = new Vector2(totalArea.x * result.StartTime / 240f, totalArea.y * 0.5f);
		var sizeDelta = new Vector2(3, totalArea.y);
		rectTransform.anchoredPosition = anchoredPosition;
		rectTransform.sizeDelta = sizeDelta;
		var color = (Color) new Color32(255, 100, 0, 255);
		color.a = 0.9f;
		rectTransform.GetComponent<Image>().color = color;
	}
	
	//Button callbacks
	public void SaveReport()
	{
		// Hands the stored report to the save panel, so SetResults must have run first.
		SavePanel.Show(report);
	}
	public void PrintReport()
	{
		StartCoroutine(_PrintReport());
	}
	
	/// <summary>
	/// Hides the cursor, waits for the end of the frame so the screen is fully drawn, then reads
	/// the pixels inside this panel's rectangle into a texture.
	/// </summary>
	public IEnumerator _PrintReport()
	{
		
		KarmaCursor.ForceHideCursor = true;
		yield return new WaitForEndOfFrame();
		
		// The bounding box is rebuilt from the four corners, so a rotated or flipped rect still
		// gives positive width and height.
		var corners = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(corners);
		
		var minX = float.PositiveInfinity;
		var maxX = float.NegativeInfinity;
		var minY = float.PositiveInfinity;
		var maxY = float.NegativeInfinity;

		for (int i = 0; i < 4; ++i)
		{
			Vector3 v = corners[i];
			if (v.x < minX)
			{
				minX = v.x;
			}

			if (v.x > maxX)
			{
				maxX = v.x;
			}

			if (v.y < minY)
			{
				minY = v.y;
			}
			if (v.y > maxY)
			{
				maxY = v.y;
			}
		}

		var width = (int)(maxX - minX);
		var height = (int)(maxY - minY);
		
		var ss = new Texture2D(width, height, TextureFormat.RGB24, false);
		ss.ReadPixels(new Rect(minX, minY, width, height), 0, 0, false);
		ss.Apply();

		// The cursor is shown again only after the pixels have been read.
		KarmaCursor.ForceHideCursor = false;
	}

	public void TogglePlayVideo()
	{
		//In fact if video is near its end, but not totally finished we simply rewind it and play again to avoid glitches / bad UX
		if (VideoPlayer.isPlaying)
		{
			VideoPlayer.Pause();
			VideoPlayImage.enabled = true;
		}
		else
		{
			// When five or fewer of 300 frames remain (300 - 295 = 5, within the limit of 10),
			// playback restarts from frame 0.
			if ((ulong)((long)VideoPlayer.frameCount - VideoPlayer.frame) <= 10u) //Around 0.4 seconds depending on target video frame rate
			{
				VideoPlayer.frame = 0;
			}
			VideoPlayer.Play();
			VideoPlayImage.enabled = false;
		}
	}

	// Tutorial Panel Methods
	
	private  IEnumerator InitializeTutorialPanel(int completedTutorialParts)
	{
		// Navigation buttons stay hidden until the reveal sequence ends.
		MenuButton.gameObject.SetActive(false);
		ScenariosButton.gameObject.SetActive(false);
		
		var panelCount = Panels.Count;
		//fix problem with panels not creating properly hack 
		yield return new WaitForSeconds(0.1f);
		
		for (var i = 0; i < panelCount; i++)
		{
			var isCompleted = i <= completedTutorialParts - 1;
			var animator = CompletedImages[i];
			var completedImage = animator.transform.GetComponent<Image>();
			var completedText = animator.transform.parent.GetComponent<Text>();

			completedText.text = isCompleted ? Localizer.Instance.GetString(StringId.Tut_Complete) : Localizer.Instance.GetString(StringId.Tut_NotComplete);
			completedImage.enabled = isCompleted;
			
			Panels[i].gameObject.SetActive(true);
			animator.gameObject.SetActive(true);

			if (isCompleted)
			{
				animator.Play("Appear");
			}

			yield return new WaitForSeconds(0.25f);
		}
		
		yield return null;
		
		MenuButton.gameObject.SetActive(true);
		ScenariosButton.gameObject.SetActive(true);
	}

	public void ReturnToMenu()
	{
		ReturnTo("MainMenuScene");
	}
	
	/// <summary>
	/// Sets the game tier, waits for user progress to load, then returns to the menu and queues a
	/// move to the scenario menu.
	/// </summary>
	public void ReturnToScenarios()
	{
		//Somewhat as in MainMenu UI
		InterLevelData.GameTier = "Level 1";
		StartCoroutine(KarmaUtils.GetUserProgress(InterLevelData.AppConfig.UserInfo, (() =>
		{
			ReturnTo("MainMenuScene");
			MenuNavigator.DelayedProceed(false, MenuType.Scenarios, null);
		})));
	}

	/// <summary>
	/// Both branches reload user progress before loading the scene; online play leaves the Photon
	/// room first, while offline play shows a loading screen.
	/// </summary>
	private void ReturnTo(string sceneName)
	{
		if (KarmaNetwork.IsConnected)
		{
			PhotonNetwork.LeaveRoom();
			StartCoroutine(KarmaUtils.GetUserProgress(InterLevelData.AppConfig.UserInfo, (() => KarmaNetwork.LoadLevel(sceneName))));
		}
		else
		{
			var prefab = KarmaResources.Load<GameObject>(PrefabType.LoadingScreen);
			var instance = Instantiate(prefab);
			// Moving the loading screen to last sibling draws it above its siblings.
			instance.transform.SetAsLastSibling();
			StartCoroutine(KarmaUtils.GetUserProgress(InterLevelData.AppConfig.UserInfo, (() => KarmaNetwork.LoadLevel(sceneName))));
		}
	}

	public void Logout()
	{
		// Clears the user before loading the menu, with no progress fetch.
		InterLevelData.AppConfig.UserInfo = null;
		KarmaNetwork.LoadLevel("MainMenuScene");
	}

	/// <summary>
	/// Adds one star entry per spectator that reports, hiding the waiting text and showing the OK
	/// button once the first one arrives.
	/// </summary>
	public void ReceiveStarCount(string specName, int starCount)
	{
		WaitingText.gameObject.SetActive(false);
		var instance = Instantiate(KarmaResources.Load<GameObject>(PrefabType.SpecStars));
		instance.transform.SetParent(ScrollViewSpectatorContent);
		// The scale is reset because SetParent keeps the world transform by default, which can
		// change the entry's local scale.
		instance.transform.localScale = Vector3.one;
		instance.GetComponent<SpecStarView>().Set(specName, starCount);
		OkButton.gameObject.SetActive(true);
	}
	
	//Debug sandbox report load method for local testing
	public static EndGameReport LoadReport(string path)
	{
		if (!File.Exists(path))
		{
			return null;
		}
	
		int reportLength = GetReportLength(path);
		if (reportLength < 0)
		{
			Debug.LogWarning("Invalid report");
			return null;
		}

		string reportText = File.ReadAllText(path);

		// A length that reaches the end of the text leaves nothing to parse, so the report is
		// rejected.
		if (reportLength >= reportText.Length - 1)
		{
			Debug.LogWarning("Invalid report");
			return null;
		}
	
		var jsonReader = new JsonReader(reportText.Substring(reportLength + 1 + 9)) { TypeHinting = true };
		var obj = JsonMapper.ToObject<EndGameReport>(jsonReader);
		return obj;
	}
	
	/// <summary>
	/// Reads up to the first 10 bytes, decodes them as UTF-8 and parses them as an integer; an I/O
	/// error or a failed parse returns -1.
	/// </summary>
	private static int GetReportLength(string path)
	{
		var bytes = new byte[10];
		try
		{
			using (FileStream f = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				f.Read(bytes, 0, bytes.Length);
				f.Close();
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e);
			return -1;
		}
	
		int result;
		if (!int.TryParse(System.Text.Encoding.UTF8.GetString(bytes), out result))
		{
			result = -1;
		}

		return result;
	}
}
