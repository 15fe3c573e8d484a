using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using Assets.Scripts.Managers.BoardApps;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Mid.Tablet;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>
/// J8, J10, J11: GameScene's lecture, with the managers World.Init creates. The classroom, teacher and UI prefabs
/// exist only in the Unity editor: the test builds the scene objects they hold, and the UI is the project's
/// NullInterfaceManager without its prefab-loading constructor.
/// </summary>
public class LectureRuntimeTests
{
    /// <summary>World.Update's part once the lecture has started.</summary>
    private class LectureClock : MonoBehaviour
    {
        private void Update() { KarmaManagers.EventManager.Update(); }
    }

    /// <summary>The shipped scenario (with the given flow, if any) run as World.Init starts it; returns the teacher.</summary>
    private static TeacherAvatar StartLecture(LectureFlow flow = null)
    {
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
        var lesson = scenario.RewardingSettings.Actions.First(a => a.GetType() == scenario.LecturePlan.AvailableLessons[0]);

        var exec = KarmaManagers.ActionFactory.CreateAction(lesson, teacher);
        KarmaManagers.EventManager.FireAction(exec);

        Assert.IsType<TeacherIntroQuestionExecutable>(exec);
        Assert.Contains(exec, teacher.CurrentActions);
        Assert.True(StandIn.Player.RunUntil(() => exec.State == ActionState.Success, 4000), "the lesson never completed");
        Assert.DoesNotContain(exec, teacher.CurrentActions);
        Assert.Contains(exec, teacher.History.GetActions());
    }

    /// <summary>A flow of one lesson (a short one) on a time trigger, and the given missions.</summary>
    private static LectureFlow Flow(float lessonTime, params TriggerMissionTuple[] missions)
    {
        var flow = new LectureFlow { TriggersActions = new List<TriggerActionsTuple>(), TriggersMissions = missions.ToList() };
        flow.LectureActions.Add(new TriggerActionsTuple
        {
            Triggers = { new TimeTrigger { Time = lessonTime } },
            Actions = { new TeacherIntroQuestion { Text = "Who has shared a pizza?", Duration = 1, ActorId = -1 } }
        });
        return flow;
    }

    private static bool HasStarted(TeacherAvatar teacher)
    {
        return teacher.History.GetActions().Any(e => e.Action is TeacherIntroQuestion);
    }

    [Fact]
    public void AFlowLessonStartsAtItsTriggerTimeAndNotBefore()
    {
        var teacher = StartLecture(Flow(2));

        Assert.True(StandIn.Player.RunUntil(() => KarmaTime.Time >= 1.9f, 200));
        Assert.False(HasStarted(teacher));
        Assert.True(StandIn.Player.RunUntil(() => HasStarted(teacher), 20));
        Assert.InRange(KarmaTime.Time, 2f, 2.05f);
    }

    [Fact]
    public void AMissionStartsOnItsTriggerAndSucceedsWhenItsRequiredLessonCompletes()
    {
        var mission = new Mission { MissionText = "Ask the class a question.", Timeout = 30 };
        mission.RequiredActions.Add(new TeacherIntroQuestion { ActorId = -1 });
        var teacher = StartLecture(Flow(2, new TriggerMissionTuple { Triggers = { new TimeTrigger { Time = 1 } }, Mission = mission }));
        var records = InterLevelData.UnityGameState.LectureRecord.MissionRecords;

        Assert.True(StandIn.Player.RunUntil(() => KarmaTime.Time >= 0.9f, 100));
        Assert.Empty(records);
        Assert.True(StandIn.Player.RunUntil(() => records.Count == 1, 20));
        Assert.Equal(MissionState.Active, records[0].MissionState);
        Assert.True(StandIn.Player.RunUntil(() => records[0].MissionState != MissionState.Active, 300), "the mission never ended");
        Assert.Equal(MissionState.Succesful, records[0].MissionState);
        Assert.True(records[0].Success);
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

    /// <summary>A UI prefab as the editor holds it: built inactive, filled, then registered under its Resources path.</summary>
    private static GameObject Prefab(string path, Action<GameObject> fill)
    {
        var go = new GameObject(path.Split('/').Last(), typeof(RectTransform));
        go.SetActive(false);
        fill(go);
        StandIn.Player.AddResource(path, go);
        return go;
    }

    /// <summary>The prefabs BoardManager loads: both board panels, the window frame and the apps it opens.</summary>
    private static void BoardPrefabs()
    {
        Prefab("Prefabs/UIPrefabs/SmartBoardPrefab", go =>
        {
            var view = go.AddComponent<SmartBoardView>();
            Set(view, "_appHolder", Child(go, "SmartBoardAppHolder", true));
            Set(view, "_cursor", Child(go, "Cursor", true));
        });
        Prefab("Prefabs/UIPrefabs/BlackBoardPrefab", go =>
        {
            go.AddComponent<BlackBoardView>();
            Child(go, "BlackBoardAppHolder", true);
        });
        Prefab("Prefabs/UIPrefabs/BoardAppWrapper", go =>
        {
            go.AddComponent<BoardAppWrapperView>();
            Child(go, "BoardApplicationWindow/WindowAppArea", true);
            Child(go, "BoardApplicationWindow/WindowAppTopBar/TopBarRightSide/WindowAppCloseButton", true).AddComponent<Button>();
            Child(go, "BoardApplicationWindow/WindowAppTopBar/TopBarLeftSide/WindowAppHeader", true).AddComponent<Text>();
        });
        // The desktop's and the black board app's own view scripts are not in the sources: their base view stands.
        Prefab("Prefabs/UIPrefabs/AppPrefabs/SmartBoardOperatingSystemAppPrefab", go => go.AddComponent<BoardAppView>());
        Prefab("Prefabs/UIPrefabs/AppPrefabs/BlackBoardAppPrefab", go => go.AddComponent<BoardAppView>());
        Prefab("Prefabs/UIPrefabs/AppPrefabs/InternetBrowserAppPrefab", go =>
        {
            var view = go.AddComponent<InternetBrowserAppView>();
            Child(go, "Window", true).AddComponent<Image>();
            var art = new Texture2D(8, 8);
            Set(view, "_connectedImage", Sprite.Create(art, new Rect(0, 0, 8, 8), Vector2.zero));
            Set(view, "_notConnectedImage", Sprite.Create(art, new Rect(0, 0, 8, 8), Vector2.zero));
        });
    }

    [Fact]
    public void ABoardAppRunByTheLessonOpensInAWindowOnTheSmartBoard()
    {
        var teacher = StartLecture();
        BoardPrefabs();
        // The UI root as NullInterfaceManager's constructor leaves it (its score panel aside).
        var ui = new GameObject("UIPrefab", typeof(RectTransform));
        Child(ui, "NewCanvas/MidView", true);
        Set(KarmaManagers.InterfaceManager, "_uiRoot", ui);
        KarmaManagers.BoardManager = new BoardManager();

        KarmaManagers.EventManager.FireAction(KarmaManagers.ActionFactory.CreateAction(new OpenBoard { BoardType = BoardType.SmartBoard, ActorId = -1 }, teacher));
        KarmaManagers.EventManager.FireAction(KarmaManagers.ActionFactory.CreateAction(new RunBoardApplication { ApplicationName = "InternetBrowserApp", ActorId = -1 }, teacher));
        StandIn.Player.Frames(2);

        var board = ui.transform.Find("NewCanvas/MidView/Panel_SmartBoard");
        Assert.True(board.gameObject.activeInHierarchy, "the smart board was not shown");
        var window = board.Find("SmartBoardAppHolder/BoardAppWrapper(Clone)");
        Assert.Equal("InternetBrowserApp", window.Find("BoardApplicationWindow/WindowAppTopBar/TopBarLeftSide/WindowAppHeader").GetComponent<Text>().text);
        var app = window.Find("BoardApplicationWindow/WindowAppArea/InternetBrowserApp");
        Assert.True(app.gameObject.activeInHierarchy, "the app's view was not drawn");
        var shown = board.GetComponent<SmartBoardView>()._board.Apps().OfType<SmartBoardAppWrapper>().Single();
        Assert.IsType<InternetBrowserApp>(shown.Application);
    }
}
