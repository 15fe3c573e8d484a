using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// End of a lecture: EventManager.OnLectureEnd scores the lecture record, the score view saves the report, ReportsView
/// lists and opens it, and a better score is kept as progress. The first test plays GameScene (see Scene.OpenGameScene)
/// to its end; the rule tests set the event manager's lecture state directly, with a test-only interface manager.
/// </summary>
public class EndOfLectureTests
{
    // A finished lecture: the shipped scenario selected as the menu selects it, a teacher with the given class
    // averages, and an event manager holding the lecture's record.
    private class Lecture
    {
        /// <summary>
        /// Made by StartLecture without a constructor; the fields OnLectureEnd reads are set by
        /// reflection.
        /// </summary>
        public EventManager Events;
        /// <summary>
        /// The same record object is given to Events, so anything OnLectureEnd writes onto it, such
        /// as the tutorial score, can be read back here.
        /// </summary>
        public LectureRecord Record;
        public UiHost Ui;
        /// <summary>
        /// The folder Game.NewEngine returned, which ProgressFile looks under.
        /// </summary>
        public string Persistent;

        public EndGameReport End()
        {
            return Events.OnLectureEnd();
        }
    }

    // The interface manager's part at the end: CompleteLecture shows the mobile score window and hands it the report.
    public class UiHost : DispatchProxy
    {
        public MobileScoreView Score;
        public int Parts;
        public bool TutorialShown;

        /// <summary>
        /// Each call is matched by member name only. The proxy records the tutorial being shown and
        /// answers the part-count property getter with Parts.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.Name == "CompleteLecture") Score.SetResults((EndGameReport)args[0]);
            if (method.Name == "CompleteTutorial") TutorialShown = true;
            if (method.Name == "get_CompletedTutorialPartCount") return Parts;
            // Every other member returns its default: 0 or false for value types, and null for
            // void or reference returns. This lets EventManager call the rest of IInterfaceManager
            // without failing.
            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }

    /// <summary>
    /// NewEngine comes first so that the persistent folder is empty, and then Boot runs the loader
    /// until the menu scene exists. After that, the scenario's state is put into InterLevelData the
    /// way the menu's selection puts it.
    /// </summary>
    private static Lecture StartLecture(int concentration, int enjoyment, int knowledge, params string[] activities)
    {
        var lecture = new Lecture { Persistent = Game.NewEngine() };
        Game.Boot();
        var language = Localizer.Instance.CurrentLanguage.ToString();
        var gameState = KarmaUtils.LoadScenario(Path.Combine(Game.StreamingAssets, "Scenarios", language, "1", "gameState.xml"));
        KarmaUtils.SetEnvironment(gameState);
        InterLevelData.GameTier = gameState.Type;
        InterLevelData.EditorGameState = gameState;
        InterLevelData.UnityGameState = KarmaUtils.GetUnityGameState(gameState, -1, false);
        var state = InterLevelData.UnityGameState;

        // The scenario's own teacher, with its class averages overwritten. These averages make up
        // the 70% part of the lecture score.
        var teacher = new GameObject("Teacher").AddComponent<TeacherAvatar>();
        teacher.Teacher = state.Teacher;
        teacher.Teacher.TeacherParams.ConcentrationAvg = concentration;
        teacher.Teacher.TeacherParams.EnjoymentAvg = enjoyment;
        teacher.Teacher.TeacherParams.KnowledgeAvg = knowledge;
        state.TeacherAvatar = teacher;
        KarmaManagers.TimelineView = new GameObject("MobileTimeline").AddComponent<MobileTimelineView>();

        lecture.Record = state.LectureRecord;
        // Each spec becomes one ActionRecord appended in order. With no specs, the record keeps
        // only what the scenario gave it.
        foreach (var activity in activities)
            lecture.Record.ActionRecords.Add(Activity(activity, teacher));

        // DispatchProxy.Create returns the interface type, so a cast through object is needed to
        // reach the UiHost fields.
        lecture.Ui = (UiHost)(object)DispatchProxy.Create<IInterfaceManager, UiHost>();
        lecture.Ui.Score = ScoreWindow();
        // GetUninitializedObject skips constructors and field initializers. The strings below must
        // match EventManager's private field names exactly.
        lecture.Events = (EventManager)RuntimeHelpers.GetUninitializedObject(typeof(EventManager));
        Scene.Set(lecture.Events, "_state", state);
        Scene.Set(lecture.Events, "_interfaceManager", lecture.Ui);
        Scene.Set(lecture.Events, "_teacherAvatar", teacher);
        Scene.Set(lecture.Events, "_lectureRecord", lecture.Record);
        return lecture;
    }

    // "TeacherMidBook@70:CompletedBoard": the lesson's executable, started at second 70, its tech task completed on the board.
    private static ActionRecord Activity(string spec, TeacherAvatar teacher)
    {
        // For example, "TeacherMidBook@70:CompletedBoard" splits into TeacherMidBook, 70 and
        // CompletedBoard, and the type looked up is
        // Assets.Scripts.Actions.TeacherMidBookExecutable. A name with no such type gives null,
        // and CreateInstance then throws.
        var parts = spec.Split('@', ':');
        var exec = (TeacherLectureExecutable)Activator.CreateInstance(typeof(TeacherLectureExecutable).Assembly.GetType("Assets.Scripts.Actions." + parts[0] + "Executable"));
        exec.Actor = teacher;
        // The third part is optional and must be a LectureTechState member name. Without it, the
        // executable keeps its default tech state.
        if (parts.Length > 2) exec.TechState = (LectureTechState)Enum.Parse(typeof(LectureTechState), parts[2]);
        var start = int.Parse(parts[1]);
        // Every activity lasts 20 seconds, so "@70" runs from 70 to 90.
        return new ActionRecord { StartTime = start, FinishTime = start + 20, ExecutableAction = exec };
    }

    // The mobile score window with the children the scene gives it.
    private static MobileScoreView ScoreWindow()
    {
        var view = new GameObject("Panel_MobileScore").AddComponent<MobileScoreView>();
        view.RibbonGameObject = new GameObject("Ribbon");
        view.LevelInfoText = new GameObject("LevelInfo").AddComponent<Text>();
        view.GeneralScoreValue = new GameObject("Score").AddComponent<Text>();
        view.Stars = Enumerable.Range(0, 3).Select(i => new GameObject("Star").AddComponent<Image>()).ToList();
        view.Concentration = new GameObject("Concentration").AddComponent<Image>();
        view.Enjoyment = new GameObject("Enjoyment").AddComponent<Image>();
        view.Knowledge = new GameObject("Knowledge").AddComponent<Image>();
        view.ConcentrationValue = new GameObject("ConcentrationValue").AddComponent<Text>();
        view.EnjoymentValue = new GameObject("EnjoymentValue").AddComponent<Text>();
        view.KnowledgeValue = new GameObject("KnowledgeValue").AddComponent<Text>();
        // Each icon list holds three null sprites, one entry for each of the three stars.
        view.ConcentrationIcons = new List<Sprite> { null, null, null };
        view.EnjoymentIcons = new List<Sprite> { null, null, null };
        view.KnowledgeIcons = new List<Sprite> { null, null, null };
        return view;
    }

    // The menu's reports page: a scroll list whose content holds the inactive row template (name, date, open button).
    private static ReportsView ReportsPage(ScoreView scoreView)
    {
        var go = new GameObject("ReportsView");
        // The object starts inactive so that AddComponent<ReportsView> runs no Awake or OnEnable
        // before Scene.Set has filled the view's fields. The test activates it later.
        go.SetActive(false);
        var scroll = new GameObject("Scroll").AddComponent<ScrollRect>();
        scroll.viewport = (RectTransform)new GameObject("Viewport", typeof(RectTransform)).transform;
        scroll.viewport.sizeDelta = new Vector2(400, 250);
        scroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        // The template row is the content's first child, at index 0. Its children, in the order
        // Name, Date and Open, are the indices the test reads.
        var row = new GameObject("Row", typeof(RectTransform), typeof(Image));
        ((RectTransform)row.transform).sizeDelta = new Vector2(400, 100);
        row.transform.SetParent(scroll.content, false);
        new GameObject("Name", typeof(Text)).transform.SetParent(row.transform, false);
        new GameObject("Date", typeof(Text)).transform.SetParent(row.transform, false);
        new GameObject("Open", typeof(Button)).transform.SetParent(row.transform, false);

        var view = go.AddComponent<ReportsView>();
        Scene.Set(view, "_elementsScroll", scroll);
        Scene.Set(view, "_colors", new[] { Color.white, Color.black });
        Scene.Set(view, "_elementPrefab", row);
        Scene.Set(view, "_sendPanel", new GameObject("SendPanel"));
        Scene.Set(view, "_okButton", new GameObject("Ok").AddComponent<Button>());
        Scene.Set(view, "_saveResponseText", new GameObject("Response").AddComponent<Text>());
        view.ScoreView = scoreView;
        return view;
    }

    // The full report window: the prefab's panels, texts and graphs (with their axes) as objects of their types.
    private static ScoreView ReportWindow()
    {
        // The action entry prefab is filled before the view itself. Fill skips fields that are
        // already set, so LessonActionPrefab keeps this object.
        var view = new GameObject("ScoreView").AddComponent<ScoreView>();
        view.LessonActionPrefab = new GameObject("LessonAction");
        Fill(view.LessonActionPrefab.AddComponent<ScorePanelActionEntry>());
        Fill(view);
        view.techAnalysisGraph.sliceLabels.SetList(new[] { string.Empty, string.Empty });
        // The window is left inactive so that the test can tell that opening a report activates
        // it.
        view.gameObject.SetActive(false);
        return view;
    }

    private static void Fill(Component component)
    {
        // Each field that is still null and is public or marked [SerializeField] gets a new object
        // named after the field. Private fields declared on base classes are not returned by this
        // GetFields call, so they stay untouched.
        foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (field.GetValue(component) != null || !field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
            if (field.FieldType == typeof(GameObject)) field.SetValue(component, new GameObject(field.Name));
            else if (field.FieldType == typeof(RectTransform)) field.SetValue(component, new GameObject(field.Name, typeof(RectTransform)).transform);
            else if (field.FieldType == typeof(Transform)) field.SetValue(component, new GameObject(field.Name).transform);
            else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
            {
                var child = new GameObject(field.Name).AddComponent(field.FieldType);
                field.SetValue(component, child);
                // Graphs are filled recursively. For a WMG_Axis_Graph this creates xAxis, yAxis,
                // theTooltip and graphAreaBoundsParent.
                if (child is WMG_Graph_Manager) Fill(child);
            }
        }
    }

    private static float StoredScore(int level)
    {
        var info = InterLevelData.AppConfig.LevelInfos.Infos.FirstOrDefault(x => x.Level == level);
        // A level with no stored entry reads as 0.
        return info == null ? 0 : info.Score;
    }

    private static string ProgressFile(Lecture lecture)
    {
        return Path.Combine(lecture.Persistent, "Save", "UserProgress.json");
    }

    [Fact]
    public void WhenTheLectureTimeRunsOutTheScoreIsShownTheReportSavedForReportsViewAndTheProgressWritten()
    {
        var state = Scene.ChooseScenario();
        // GameScene played from the start button, untouched, until its time runs out: the bell, then the end 1.75 s later.
        var world = Scene.OpenGameScene();
        Scene.PressStart();
        // If the predicate never holds within the limit, RunUntil's false fails the test with this
        // message.
        Assert.True(StandIn.Player.RunUntil(() => world.IsLectureDone, 20000), "the lecture time never ran out");
        // The clock must stop within 0.1 seconds of the scenario's maximum time, on either side.
        Assert.InRange(KarmaTime.Time, state.MaxGameTime - 0.1f, state.MaxGameTime + 0.1f);
        Assert.False(Directory.Exists(KarmaUtils.ReportsSaveDir));
        Assert.True(StandIn.Player.RunUntil(() => Directory.Exists(KarmaUtils.ReportsSaveDir), 100), "the lecture never ended");
        var scoreWindow = GameObject.Find("UIPrefab/NewCanvas/MidView/Panel_MobileScore").GetComponent<MobileScoreView>();

        // The flow's three lessons, one a phase (45 points), and the class averages at the end make the score.
        var report = Scene.Get<EndGameReport>(scoreWindow, "_report");
        var result = report.LectureResult;
        Assert.Equal(new[] { "TeacherIntroQuestionExecutable@0", "TeacherMidBookExecutable@60", "TeacherOutroQuizExecutable@180" },
            result.ActivityResults.Select(a => Type.GetType(a.Type).Name + "@" + a.StartTime));
        var averages = result.TeacherSnapshots.Last();
        // The score is 30% of the 45 points plus 70% of the mean of the final averages, truncated.
        // For example, averages of 60, 80 and 70 give 13.5 + 49 = 62.5, which becomes 62.
        Assert.Equal((int)(45 * .3f + (averages.x + averages.y + averages.z) / 3f * .7f), result.Score);
        Assert.EndsWith(result.Score + "/100", scoreWindow.GeneralScoreValue.text);
        Assert.Equal(result.Score, StoredScore(1));
        // This matches the serializer's compact form, with Level written directly before Score.
        Assert.Contains("\"Level\":1,\"Score\":" + result.Score, File.ReadAllText(Path.Combine(Game.Persistent, "Save", "UserProgress.json")));
        // The level goes up to 1 only when the score reaches the pass score.
        Assert.Equal(result.Score >= KarmaUtils.LevelPassScore ? 1 : 0, KarmaUtils.GetLevel());

        // The menu's reports page lists the saved report and opens it as it was saved.
        var saved = Directory.GetFiles(KarmaUtils.ReportsSaveDir, "*.csr").Single();
        var reportWindow = ReportWindow();
        var page = ReportsPage(reportWindow);
        page.gameObject.SetActive(true);
        StandIn.Player.Frame();
        // Index 1 is used because child 0 is the inactive template row.
        var first = Scene.Get<ScrollRect>(page, "_elementsScroll").content.GetChild(1);
        Assert.Equal(Path.GetFileNameWithoutExtension(saved), first.GetChild(0).GetComponentInChildren<Text>().text);
        Assert.Equal(report.Date, first.GetChild(1).GetComponentInChildren<Text>().text);

        var read = ReportsView.LoadReport(saved);
        Assert.Equal(report.ScenarioName, read.ScenarioName);
        // Activities are compared in order, as type name plus start time, so a reordering on save
        // and load would fail here.
        Assert.Equal(result.ActivityResults.Select(a => a.Type + a.StartTime), read.LectureResult.ActivityResults.Select(a => a.Type + a.StartTime));
        Assert.Equal(result.ActionResults.Select(a => a.GetType()), read.LectureResult.ActionResults.Select(a => a.GetType()));
        Assert.Equal(averages.x, read.LectureResult.TeacherSnapshots.Last().x);

        // The first row's Open button shows the saved report in the report window.
        first.GetChild(2).GetComponentInChildren<Button>().onClick.Invoke();
        Assert.True(reportWindow.gameObject.activeSelf);
        Assert.Equal(result.Score + "/100", reportWindow.ScoreText.text);
        Assert.Equal(report.ScenarioName, reportWindow.ScenarioNameText.text);
    }

    [Theory]
    // 15 points a distinct valid lesson type in its phase (intro < 60 s, middle < 180 s, outro after), at most 30 a phase.
    [InlineData(0, 0, 0, 4, "TeacherIntroQuestion@0", "TeacherIntroQuestion@30")]
    [InlineData(60, 80, 70, 76, "TeacherIntroQuestion@0", "TeacherIntroHistory@10", "TeacherIntroDailyLife@20", "TeacherMidBook@60", "TeacherMidEbook@90", "TeacherMidConcrete@120", "TeacherOutroHomework@180", "TeacherOutroQuiz@300")]
    [InlineData(100, 100, 100, 70, "TeacherOutroQuiz@59", "TeacherIntroQuestion@60", "TeacherMidBook@180")]
    // 10 more points once a board or tablet task is completed.
    [InlineData(50, 50, 50, 42, "TeacherMidBook@100:CompletedBoard")]
    [InlineData(50, 50, 50, 39, "TeacherMidBook@100:Failed")]
    // 30% of the points plus 70% of the mean of the class averages, truncated.
    [InlineData(90, 30, 45, 38)]
    public void ScoreComesFromTheLessonTypesPerPhaseTheTechTaskAndTheClassAverages(int concentration, int enjoyment, int knowledge, int score, params string[] activities)
    {
        // Worked totals for the data above. Two IntroQuestions count once: 15 points, then 4.5
        // truncates to 4. With eight lessons every phase is capped at 30, so 90 points give 27 +
        // 49 = 76. The three lessons placed outside their phases score nothing, leaving 70 from
        // averages of 100. A board task adds 10, so 25 points give 7.5 + 35 = 42.5, which becomes
        // 42, while the failed task gives 39. With no lessons, averages of 90, 30 and 45 give
        // 38.5, which becomes 38.
        var lecture = StartLecture(concentration, enjoyment, knowledge, activities);

        Assert.Equal(score, lecture.End().LectureResult.Score);
    }

    [Fact]
    public void TutorialScoresItsCompletedPartsAndSavesNoReport()
    {
        var lecture = StartLecture(90, 90, 90, "TeacherIntroQuestion@0");
        // The disabled score and the Tutorial tier send the end down the tutorial path.
        InterLevelData.UnityGameState.Scenario.ScoreDisabled = true;
        InterLevelData.GameTier = "Tutorial";
        // With 3 completed parts the expected score is 75, not the 67 the lecture formula would
        // give for this record.
        lecture.Ui.Parts = 3;

        lecture.End();

        Assert.True(lecture.Ui.TutorialShown);
        Assert.Equal(75, lecture.Record.Score);
        Assert.Equal(75f, StoredScore(1));
        Assert.False(Directory.Exists(KarmaUtils.ReportsSaveDir));
    }

    [Theory]
    [InlineData(60, 70)]
    [InlineData(70, 70)]
    [InlineData(80, 80)]
    public void ProgressIsKeptOnlyWhenTheScoreBeatsTheStoredOne(float stored, float kept)
    {
        // intro 2 types (30) + middle 1 (15) + outro 1 (15) + board task (10) = 70 points; averages 60, 80, 70 -> 70.
        var lecture = StartLecture(60, 80, 70,
            "TeacherIntroQuestion@5", "TeacherIntroHistory@30", "TeacherMidBook@70", "TeacherOutroQuiz@200:CompletedBoard");
        // The stored score is set first through the same API, under the configured user's id.
        ApiManager.SendProgress(new LevelInfo { Level = 1, Score = stored, ApplicationUserId = InterLevelData.AppConfig.UserInfo.Id });
        // A snapshot of the file, to tell whether the lecture's end rewrote it.
        var before = File.ReadAllText(ProgressFile(lecture));

        lecture.End();

        Assert.Equal(kept, StoredScore(1));
        // A stored score of 60 becomes 70 and the file changes. A stored 70 ties, so nothing is
        // written. A stored 80 stays, and the file stays the same.
        Assert.Equal(kept > stored, File.ReadAllText(ProgressFile(lecture)) != before);
        Assert.Equal(1, KarmaUtils.GetLevel());
    }

    [Theory]
    [InlineData(4)]    // inside the length prefix
    [InlineData(30)]   // inside the summary
    [InlineData(-1)]   // the summary without the report
    public void ReportFileCutShortIsReportedNotOpened(int cut)
    {
        var lecture = StartLecture(60, 80, 70, "TeacherIntroQuestion@5");
        lecture.End();
        var path = Directory.GetFiles(KarmaUtils.ReportsSaveDir, "*.csr").Single();
        var text = File.ReadAllText(path);
        // A saved report starts with 10 characters giving the summary's length, followed by the
        // summary and then the report.
        var summaryLength = int.Parse(text.Substring(0, 10));
        // A cut of -1 keeps exactly 10 plus the summary length characters, so only the report part
        // is lost.
        File.WriteAllText(path, text.Substring(0, cut < 0 ? 10 + summaryLength : cut));
        var log = new StringWriter();
        var console = System.Console.Out;
        // LoadReport's error message is captured from Console.Out.
        System.Console.SetOut(log);
        try
        {
            Assert.Null(ReportsView.LoadReport(path));
        }
        finally
        {
            // The original writer is restored in the finally block, so later tests keep their
            // console output even if the assertion above fails.
            System.Console.SetOut(console);
        }
        Assert.Contains("Invalid report", log.ToString());
    }
}
