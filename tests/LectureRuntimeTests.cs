/*
 * Runs the shipped scenario's lecture and checks what the teacher, the students, the mission
 * records and the UI show as StandIn.Player steps frames. Most tests call StartLecture, which
 * starts the lecture, registers the managers and adds LectureClock so every frame updates the
 * event manager. The GameScene tests instead choose a scenario, open the game scene and press its
 * start button. Flow builds a one-lesson LectureFlow whose time triggers let a test compare
 * KarmaTime against when a lesson or mission begins. At the default 0.02 s per frame, N frames of
 * RunUntil cover N × 0.02 s of game time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using Assets.Scripts.Managers.BoardApps;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>
/// GameScene's lecture, with the managers World.Init creates. The classroom, teacher and UI prefabs
/// exist only in the Unity editor: the tests build the scene objects they hold, and the UI is the project's
/// NullInterfaceManager without its prefab-loading constructor, except in GameSceneRunsTheLecture, which builds every
/// prefab World.Init instantiates and runs GameScene's World and WorldEnabler as written.
/// </summary>
public class LectureRuntimeTests
{
    /// <summary>World.Update's part once the lecture has started.</summary>
    private class LectureClock : MonoBehaviour
    {
        /// <summary>
        /// Each frame's event manager update is what advances fired executables and time-triggered
        /// flow entries in the tests that wait on an action's state.
        /// </summary>
        private void Update() { KarmaManagers.EventManager.Update(); }
    }

    /// <summary>The shipped scenario (with the given flow, if any) run as World.Init starts it; returns the teacher.</summary>
    private static TeacherAvatar StartLecture(LectureFlow flow = null)
    {
        // The call is qualified with Scene because, inside this class, an unqualified StartLecture
        // would bind to this method and call itself.
        var world = Scene.StartLecture(flow).World;
        Scene.InitManagers(world);

        // OnScenarioStartClicked: the clock runs and World.Update drives the event manager.
        KarmaTime.IsPaused = false;
        world.AddComponent<LectureClock>();
        return InterLevelData.UnityGameState.TeacherAvatar;
    }

    [Fact]
    public void ALessonFromTheListIsBuiltFiredAndCompletedOnTheTeacher()
    {
        var teacher = StartLecture();
        var scenario = InterLevelData.UnityGameState.Scenario;
        // Takes the rewarding settings' action whose type is the plan's first available lesson.
        // First throws if none matches, and the next asserts expect that lesson to build a
        // TeacherIntroQuestionExecutable.
        var lesson = scenario.RewardingSettings.Actions.First(a => a.GetType() == scenario.LecturePlan.AvailableLessons[0]);

        var exec = KarmaManagers.ActionFactory.CreateAction(lesson, teacher);
        KarmaManagers.EventManager.FireAction(exec);

        Assert.IsType<TeacherIntroQuestionExecutable>(exec);
        // Checked with no frame stepped, so FireAction must put the executable on the teacher at
        // once.
        Assert.Contains(exec, teacher.CurrentActions);
        // 4000 frames × 0.02 s gives the lesson up to 80 s of game time to reach Success.
        Assert.True(StandIn.Player.RunUntil(() => exec.State == ActionState.Success, 4000), "the lesson never completed");
        // On success the executable leaves CurrentActions and is kept in the teacher's history.
        Assert.DoesNotContain(exec, teacher.CurrentActions);
        Assert.Contains(exec, teacher.History.GetActions());
    }

    /// <summary>A flow of one lesson (a short one) on a time trigger, and the given missions.</summary>
    private static LectureFlow Flow(float lessonTime, params TriggerMissionTuple[] missions)
    {
        // TriggersActions is replaced with an empty list and TriggersMissions takes the missions
        // given. LectureActions is only added to, so the test relies on LectureFlow creating that
        // list itself.
        var flow = new LectureFlow { TriggersActions = new List<TriggerActionsTuple>(), TriggersMissions = missions.ToList() };
        flow.LectureActions.Add(new TriggerActionsTuple
        {
            Triggers = { new TimeTrigger { Time = lessonTime } },
            Actions = { new TeacherIntroQuestion { Text = "Who has shared a pizza?", Duration = 1, ActorId = -1 } }
        });
        // With Duration 1, a lesson triggered at 2 s runs until about 3 s, which the mission test
        // below relies on.
        return flow;
    }

    private static bool HasStarted(TeacherAvatar teacher)
    {
        // Looks in the history rather than CurrentActions. The next test expects this to be true
        // within 2.05 s for a 1 s lesson, so the history records a lesson when it starts.
        return teacher.History.GetActions().Any(e => e.Action is TeacherIntroQuestion);
    }

    [Fact]
    public void AFlowLessonStartsAtItsTriggerTimeAndNotBefore()
    {
        var teacher = StartLecture(Flow(2));

        // RunUntil tests its condition before each frame and returns without stepping once it
        // holds. KarmaTime therefore stops at the first frame at or past 1.9 s, about 95 frames
        // in.
        Assert.True(StandIn.Player.RunUntil(() => KarmaTime.Time >= 1.9f, 200));
        Assert.False(HasStarted(teacher));
        Assert.True(StandIn.Player.RunUntil(() => HasStarted(teacher), 20));
        // The lesson must start within 0.05 s of its 2 s trigger, which is about two frames at
        // 0.02 s each.
        Assert.InRange(KarmaTime.Time, 2f, 2.05f);
    }

    [Fact]
    public void AMissionStartsOnItsTriggerAndSucceedsWhenItsRequiredLessonCompletes()
    {
        var mission = new Mission { MissionText = "Ask the class a question.", Timeout = 30 };
        mission.RequiredActions.Add(new TeacherIntroQuestion { ActorId = -1 });
        // The mission triggers at 1 s and its required lesson at 2 s, so the mission is already
        // active when the lesson runs.
        var teacher = StartLecture(Flow(2, new TriggerMissionTuple { Triggers = { new TimeTrigger { Time = 1 } }, Mission = mission }));
        var records = InterLevelData.UnityGameState.LectureRecord.MissionRecords;

        Assert.True(StandIn.Player.RunUntil(() => KarmaTime.Time >= 0.9f, 100));
        Assert.Empty(records);
        // Within 20 frames (0.4 s) past 0.9 s, the 1 s trigger must have added exactly one record.
        Assert.True(StandIn.Player.RunUntil(() => records.Count == 1, 20));
        Assert.Equal(MissionState.Active, records[0].MissionState);
        // 300 frames give 6 s, well under the mission's 30 s Timeout, so an ending here comes from
        // the lesson and not from the timeout.
        Assert.True(StandIn.Player.RunUntil(() => records[0].MissionState != MissionState.Active, 300), "the mission never ended");
        Assert.Equal(MissionState.Succesful, records[0].MissionState);
        Assert.True(records[0].Success);
    }

    [Fact]
    public void AMissionCheckedAgainCountsAWholeClassLessonTheTeacherGave()
    {
        var teacher = StartLecture();
        var mission = new Mission { MissionText = "Read from the book.", Timeout = 30 };
        mission.RequiredActions.Add(new TeacherMidBook { ActorId = -1 });
        // The mediator is built and fired directly, outside any flow, so only CheckProgress
        // decides its state.
        var mediator = new MissionMediator(mission);
        mediator.Fire(InterLevelData.UnityGameState.NpcAvatars);
        var lesson = KarmaManagers.ActionFactory.CreateAction(new TeacherMidBook { ActorId = -1, Duration = 1 }, teacher);
        KarmaManagers.EventManager.FireAction(lesson);
        Assert.True(StandIn.Player.RunUntil(() => lesson.State == ActionState.Success, 400), "the lesson never completed");

        // Called only after the whole-class lesson has succeeded, with the teacher as the actor.
        // CheckProgress must then return true and set the mediator to Succesful.
        Assert.True(mediator.CheckProgress(teacher, InterLevelData.UnityGameState));
        Assert.Equal(MissionState.Succesful, mediator.MissionState);
    }

    [Fact]
    public void AFlowEntryWithALessonWaitsWholeWhileAnotherLessonRuns()
    {
        var flow = Flow(0);
        // Stretches the first lesson to 3 s, so the second entry's 0.5 s trigger fires while that
        // lesson is still running.
        flow.LectureActions[0].Actions[0].Duration = 3;
        flow.LectureActions.Add(new TriggerActionsTuple
        {
            Triggers = { new TimeTrigger { Time = 0.5f } },
            Actions = { new TeacherClassMind { ActorId = -1 }, new TeacherIntroQuestion { Text = "And who ate it?", Duration = 1, ActorId = -1 } }
        });
        var teacher = StartLecture(flow);

        // Waits for the second entry's question, the second TeacherIntroQuestion in the history,
        // whichever frame it starts on.
        Assert.True(StandIn.Player.RunUntil(() => teacher.History.GetActions().Count(e => e.Action is TeacherIntroQuestion) == 2, 1000), "the second lesson never started");
        // Exactly one TeacherClassMind means the entry was neither run twice nor had its first
        // action start on its own while the first lesson blocked the rest.
        Assert.Equal(1, teacher.History.GetActions().Count(e => e.Action is TeacherClassMind));
    }

    [Fact]
    public void EveryLibraryActionMapsToAnExecutable()
    {
        // ActionFactory builds the executable that KarmaUtils names with its parameterless constructor.
        var missing = typeof(BaseAction).Assembly.GetTypes()
            .Where(t => typeof(BaseAction).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => KarmaUtils.GetExecutableType((BaseAction)Activator.CreateInstance(t)) ?? t)
            .Where(t => !typeof(ExecutableAction).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
            .Select(t => t.Name).ToList();
        Assert.Empty(missing);
    }

    [Fact]
    public void GameSceneRunsTheLecture()
    {
        var state = ChooseScenario();
        // Each manager World.Init made is the one registered in KarmaManagers.
        var made = OpenGameScene();
        // The World component the scene made must be the one KarmaManagers holds, and the
        // interface manager must be the real InterfaceManager, not the null one.
        Assert.Same(made, KarmaManagers.World);
        Assert.IsType<InterfaceManager>(KarmaManagers.InterfaceManager);
        foreach (var (name, registered) in new (string, object)[] { ("ClassroomObjectsManager", KarmaManagers.ClassroomObjectsManager), ("ActionFactory", KarmaManagers.ActionFactory),
            ("InterfaceManager", KarmaManagers.InterfaceManager), ("ChatRelay", KarmaManagers.ChatRelay), ("EventManager", KarmaManagers.EventManager), ("AiManager", KarmaManagers.AiManager),
            ("StudentManager", KarmaManagers.StudentManager), ("TabletManager", KarmaManagers.TabletManager), ("BoardManager", KarmaManagers.BoardManager), ("InputManager", KarmaManagers.InputManager),
            ("SnapshotManager", KarmaManagers.SnapshotManager), ("VideoLogManager", KarmaManagers.VideoLogManager), ("NetworkActionRegistrar", made.GetComponent<NetworkActionRegistrar>()) })
        {
            Assert.NotNull(registered);
            // Compared by reference, each entry is the object the world holds under that name,
            // read through the Get helper.
            Assert.Same(Get<object>(made, name), registered);
        }
        // The NPC avatars are keyed by desk number, and the environment must list its students in
        // ascending desk order for the two sequences to match.
        Assert.Equal(InterLevelData.ScenarioEnvironment.Classroom.Students.Select(s => s.DeskNumber), state.NpcAvatars.Keys.OrderBy(k => k));
        var started = new List<(float Time, ExecutableAction Action)>();
        // Records every start with the game time at which it happened, for the timing asserts
        // below.
        KarmaManagers.EventManager.OnStarted += args => started.Add((KarmaTime.Time, args.ExecutableAction));
        StandIn.Player.Frames(50);
        // 50 frames before the start button is pressed must start nothing.
        Assert.Empty(started);

        // The start button: the flow starts the first lesson on its time trigger, and the students decide.
        PressStart();
        Assert.True(StandIn.Player.RunUntil(() => started.Any(), 10), "the first lesson never started");
        Assert.IsType<TeacherIntroQuestionExecutable>(started[0].Action);
        // Compared to one decimal place: a trigger at 3 s and a start at 3.02 s both round to 3.0.
        Assert.Equal(((TimeTrigger)state.Scenario.Flow.LectureActions[0].Triggers[0]).Time, started[0].Time, 1);
        // The limit of 3000 frames allows a student up to 60 s of game time to start an action of
        // their own.
        Assert.True(StandIn.Player.RunUntil(() => started.Any(s => s.Action.Actor is StudentAvatar), 60 * 50), "no student decided");
        var decided = started.First(s => s.Action.Actor is StudentAvatar);
        // The first student action must start inside the classroom's misbehaviour window and be an
        // action type listed in the rewarding settings.
        Assert.InRange(decided.Time, InterLevelData.ScenarioEnvironment.Classroom.MisbehaviourLimitLower, InterLevelData.ScenarioEnvironment.Classroom.MisbehaviourLimitUpper);
        Assert.Contains(state.Scenario.RewardingSettings.Actions, a => a.GetType() == decided.Action.Action.GetType());
    }

    [Fact]
    public void GameScenePanelsShowTheChosenStudentAndHideALessonButtonATutorialTurnsOff()
    {
        ChooseScenario();
        OpenGameScene();
        // A few frames let the UI scripts run their Start before the panels are read.
        StandIn.Player.Frames(5);
        var ui = GameObject.Find("UIPrefab");

        // The scenario panel's student tab shows the first student with the picture of their gender, and a new list its own first student.
        var tab = ui.GetComponentsInChildren<ScenarioInfoStudentTabContent>(true).Single();
        var students = InterLevelData.ScenarioEnvironment.Classroom.Students;
        foreach (var list in new[] { students, Enumerable.Reverse(students).ToList() })
        {
            // The first pass checks the state the scene set up; the second passes the reversed
            // list to Initialize.
            if (list != students) tab.Initialize(list);
            Assert.Equal(list[0].FullName, tab.Name.text);
            Assert.Equal(list[0].Gender == GenderType.Male, tab.MaleImage.activeSelf);
            Assert.Equal(list[0].Gender != GenderType.Male, tab.FemaleImage.activeSelf);
        }
        // The shipped first and last students have different genders, so the reversed pass proves
        // each image flips and doesn't merely keep its value.
        Assert.NotEqual(students[0].Gender, students.Last().Gender);

        // A tutorial step turns a lesson's button off, and on again.
        var button = ui.GetComponentsInChildren<ActivityView>(true).Single().ButtonList.transform.Find("Button_TeacherIntroQuestion").gameObject;
        KarmaManagers.InterfaceManager.SetActivityButtonActive("TeacherIntroQuestion", false);
        Assert.False(button.activeSelf);
        KarmaManagers.InterfaceManager.SetActivityButtonActive("TeacherIntroQuestion", true);
        Assert.True(button.activeSelf);
    }

    [Fact]
    public void ARightDealOnAStudentWhoseFirstActionHasNoReasonerEntryScoresTheMisbehaviourAndCompletesItsMission()
    {
        // GameScene on the shipped flow's book lesson and mission (say Ayse's name), both moved to the start, before any student may misbehave.
        var state = ChooseScenario();
        var flow = state.Scenario.Flow;
        // Keeps only the flow entries whose first action is the book lesson, and moves that lesson
        // and the first mission to time 0.
        flow.LectureActions.RemoveAll(t => !(t.Actions[0] is TeacherMidBook));
        ((TimeTrigger)flow.LectureActions[0].Triggers[0]).Time = ((TimeTrigger)flow.TriggersMissions[0].Triggers[0]).Time = 0;
        OpenGameScene();
        PressStart();
        // The student is the one the mission's first required action targets, looked up by that
        // TargetId among the NPC avatars.
        var student = (StudentAvatar)state.NpcAvatars[flow.TriggersMissions[0].Mission.RequiredActions[0].TargetId];
        // The book lesson gives the student an action of their own, so any current action shows it
        // has begun.
        Assert.True(StandIn.Player.RunUntil(() => student.CurrentActions.Any(), 10), "the book lesson never started");

        // The student starts texting while opening the book, which has no reasoner entry; the teacher says the student's name.
        var texting = KarmaManagers.ActionFactory.CreateAction(typeof(Texting), student);
        // Texting is registered while the book opens, and OpenBookExecutable must still be the
        // student's first action.
        KarmaManagers.EventManager.Register(null, texting);
        Assert.IsType<OpenBookExecutable>(student.CurrentActions[0]);
        var deal = KarmaManagers.ActionFactory.CreateAction(typeof(TeacherSayName), state.TeacherAvatar, student);
        // The deal is aimed at the texting executable itself, not only at the student.
        deal.TargetExecutableAction = texting;
        KarmaManagers.EventManager.Register(null, deal, false);
        // 500 frames give the deal up to 10 s to end the texting.
        Assert.True(StandIn.Player.RunUntil(() => texting.State != ActionState.Active, 500), "the misbehaviour was never stopped");

        Assert.Equal(ActionState.Success, deal.State);
        Assert.Equal(ActionDealedState.DealedCorrectly, ((StudentAction)texting.Action).DealedState);
        Assert.DoesNotContain(texting, student.CurrentActions);
        var feedback = GameObject.Find("UIPrefab/NewCanvas/MidView/Panel_DealingFeedback").GetComponent<DealingFeedbackView>();
        // The expected star count is the reasoner's score for answering Texting with
        // TeacherSayName. The feedback panel must show exactly that many filled stars.
        var stars = AiManager.SimpleReasonerData.ActionDictionary[typeof(Texting)].CorrectDealDictionary[typeof(TeacherSayName).FullName];
        Assert.Equal(stars, feedback.StarList.Count(s => s.GetComponent<Image>().sprite == feedback.StarFilled));
        // The flow's single mission must end Succesful once the deal succeeds.
        Assert.Equal(MissionState.Succesful, state.LectureRecord.MissionRecords.Single().MissionState);
    }

    [Fact]
    public void ABoardAppRunByTheLessonOpensInAWindowOnTheSmartBoard()
    {
        var teacher = StartLecture();
        BoardPrefabs();
        // The UI root as NullInterfaceManager's constructor leaves it (its score panel aside).
        var ui = new GameObject("UIPrefab", typeof(RectTransform));
        Child(ui, "NewCanvas/MidView", true);
        // Points the interface manager at this bare root, so the board views are built under it.
        Set(KarmaManagers.InterfaceManager, "_uiRoot", ui);
        KarmaManagers.BoardManager = new BoardManager();

        KarmaManagers.EventManager.FireAction(KarmaManagers.ActionFactory.CreateAction(new OpenBoard { BoardType = BoardType.SmartBoard, ActorId = -1 }, teacher));
        KarmaManagers.EventManager.FireAction(KarmaManagers.ActionFactory.CreateAction(new RunBoardApplication { ApplicationName = "InternetBrowserApp", ActorId = -1 }, teacher));
        // Two frames let the board open and the app's window be built and drawn.
        StandIn.Player.Frames(2);

        var board = ui.transform.Find("NewCanvas/MidView/Panel_SmartBoard");
        Assert.True(board.gameObject.activeInHierarchy, "the smart board was not shown");
        // Instantiate names a copy after its prefab with (Clone), which is how the window is
        // found.
        var window = board.Find("SmartBoardAppHolder/BoardAppWrapper(Clone)");
        Assert.Equal("InternetBrowserApp", window.Find("BoardApplicationWindow/WindowAppTopBar/TopBarLeftSide/WindowAppHeader").GetComponent<Text>().text);
        var app = window.Find("BoardApplicationWindow/WindowAppArea/InternetBrowserApp");
        Assert.True(app.gameObject.activeInHierarchy, "the app's view was not drawn");
        // The board must hold exactly one app wrapper, and its Application must be the browser
        // app.
        var shown = board.GetComponent<SmartBoardView>()._board.Apps().OfType<SmartBoardAppWrapper>().Single();
        Assert.IsType<InternetBrowserApp>(shown.Application);

        // A tutorial's cursor move waits until the board's cursor has reached its object.
        var move = (MoveBoardCursorExecutable)KarmaManagers.ActionFactory.CreateAction(new MoveBoardCursor { ObjectName = "Gallery", ActorId = -1 }, teacher);
        KarmaManagers.EventManager.FireAction(move);
        StandIn.Player.Frames(5);
        // After 5 frames the move must still be Active, since no cursor moves here to finish it.
        Assert.Equal(ActionState.Active, move.State);
        // ReturnSuccess is called by hand in place of the cursor reaching its object; the move
        // must then end within 5 frames.
        move.ReturnSuccess();
        Assert.True(StandIn.Player.RunUntil(() => move.State == ActionState.Success, 5), "the cursor move never ended");
    }
}
