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
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>
/// J8, J10, J11: GameScene's lecture, with the managers World.Init creates. The classroom, teacher and UI prefabs
/// exist only in the Unity editor: the tests build the scene objects they hold, and the UI is the project's
/// NullInterfaceManager without its prefab-loading constructor, except in GameSceneRunsTheLecture, which builds every
/// prefab World.Init instantiates and runs GameScene's World and WorldEnabler as written.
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

    /// <summary>A UI object at the path under the parent with its component <typeparamref name="T"/>.</summary>
    private static T Ui<T>(GameObject parent, string path) where T : Component
    {
        var go = Child(parent, path, true);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A mid-view panel prefab (InterfaceManager names its copy "Panel_" + the prefab's name).</summary>
    private static void Panel<T>(string name, Action<GameObject, T> fill = null) where T : UIElement
    {
        Prefab("Prefabs/UIPrefabs/MidViewPrefabs/" + name, go => { var view = go.AddComponent<T>(); fill?.Invoke(go, view); });
    }

    /// <summary>
    /// The prefabs GameScene's World.Init instantiates, as the editor holds them: the classroom (its desks, chairs and
    /// props), the teacher, the students, and the UI with the panels InterfaceManager loads. Panels that the lecture
    /// never addresses by their own view type are bare UIElements.
    /// </summary>
    private static void GameScenePrefabs()
    {
        var icon = new GameObject("StudentMisbehaviourIcon");
        icon.SetActive(false);
        icon.AddComponent<Animator>();
        var iconComponent = icon.AddComponent<StudentMisbehaviourIcon>();
        Set(iconComponent, "iconHolder", Child(icon, "Icon").AddComponent<SpriteRenderer>());
        var karmaResources = UnityEngine.Object.FindObjectOfType<KarmaResources>();
        var resources = Get<Dictionary<ResourceType, UnityEngine.Object>>(karmaResources, "ResourcePaths");
        resources[ResourceType.StudentMisbehaviourIcon] = iconComponent;

        // The art and sounds the project doesn't ship: a sprite for every texture, a clip for every sound.
        var art = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        foreach (var sprite in new[] { ResourceType.PlayButton, ResourceType.PauseButton, ResourceType.ArrowEmpty })
            resources[sprite] = art;
        foreach (var path in Get<Dictionary<PrefabType, string>>(karmaResources, "PrefabPaths").Values)
        {
            if (path.StartsWith("Textures/")) StandIn.Player.AddResource(path, art);
            if (path.StartsWith("Audio/")) StandIn.Player.AddResource(path, new AudioClip());
        }

        // The classroom, its furniture, the teacher and the students.
        Prefab("Prefabs/Classroom1/Classroom1", c =>
        {
            Child(c, "SpecBounds").AddComponent<BoxCollider>();
            foreach (var name in new[] { "TeacherStart", "PresentationSlot", "CorridorSlot", "ClassroomBack", "Waypoints_Lecture", "ogr_masalari", "ogr_sandalyeleri" })
                Child(c, name);
            Child(c, "Akilli_Tahta/ekran2/SpecSmartBoardScreen").AddComponent<MeshRenderer>();
            Child(c, "Akilli_Tahta/ekran1/SpecBlackBoardScreen").AddComponent<MeshRenderer>();
        });
        Prefab("Prefabs/StudentDesk/StudentDesk", d => { Child(d, "ChairSitPosSlot_1"); Child(d, "ChairStandPosSlot_1"); Child(d, "DeskSlot_01"); });
        for (int i = 1; i < 11; i++) Prefab("Prefabs/Props/DeskProps/DeskProps_" + i, d => { });
        Prefab("Prefabs/StudentChair/StudentChair", d => { Child(d, "ChairSitSlot"); Child(d, "ChairStandSlot"); });
        Prefab("Prefabs/Teacher/Teacher2", t =>
        {
            Child(t, "ItemSlots");
            Child(t, "Body").AddComponent<SkinnedMeshRenderer>();
            var camera = Child(t, "Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
            t.AddComponent<Animator>();
            t.AddComponent<AudioSource>();
            t.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
            t.AddComponent<AvatarController>();
            t.AddComponent<CharacterController>();
            t.AddComponent<TeacherAvatar>();
        });
        foreach (var name in new[] { "Girl1", "Boy1" })
            Prefab("Prefabs/Students/" + name, s =>
            {
                s.AddComponent<Animator>();
                s.AddComponent<StudentAnimController>();
                Child(s, "Body").AddComponent<SkinnedMeshRenderer>();
                s.AddComponent<StudentAvatar>().ExecutableIconHolder = Child(s, "ExecutableIconHolder");
            });

        // The UI root, its top, bottom, mid and dim views.
        Prefab("Prefabs/UIPrefabs/UIPrefab", ui => { Child(ui, "NewCanvas", true).AddComponent<Canvas>(); Child(ui, "EventSystem").AddComponent<EventSystem>(); });
        Prefab("Prefabs/UIPrefabs/TopViewMobile", top =>
        {
            var bar = Ui<NewPanelTopController>(top, "Panel_TopBar");
            bar.gameObject.AddComponent<EventTrigger>();
            Ui<UIElement>(bar.gameObject, "Panel_Options");
            foreach (var button in new[] { "Button_QuitConfirmation", "Panel_Options/Button_Settings", "Panel_Options/Button_HelpPanel", "Button_Options", "Button_Slower", "Button_Faster" })
                Ui<Button>(bar.gameObject, button);
            Ui<Image>(bar.gameObject, "Button_PlayPause").gameObject.AddComponent<Button>().gameObject.AddComponent<ButtonController>();
            Ui<Text>(bar.gameObject, "Button_PlayPause/Text_Speed");
            var left = Ui<TopLeftController>(top, "Panel_TopLeftBar").gameObject;
            foreach (var (slider, text) in new[] { ("Concentration", "ConcTextBar/concentext"), ("Enjoyment", "EnjoyTextBar/enjoytext"), ("Knowledge", "KnowTextBar/knowtext") })
            {
                Ui<Image>(left, $"SliderHolder/{slider}/arrow").gameObject.AddComponent<Animator>();
                Child(left, $"SliderHolder/{slider}/Background_Red", true);
                Child(left, $"SliderHolder/{slider}/Background_Green", true);
                Ui<Text>(left, $"SliderHolder/{slider}/GameObject/{text}");
            }
            var info = Ui<TopScenarioPanelController>(top, "Panel_TopScenarioInfo");
            info.ScenarioNameLabel = Ui<Text>(info.gameObject, "Name");
            info.ShowInfoButton = Ui<Button>(info.gameObject, "Info");
            Ui<Text>(Ui<PanelTopTimeController>(top, "Panel_TimeBar").gameObject, "Text_Time");
        });
        Prefab("Prefabs/UIPrefabs/BotView", bot => { });
        Prefab("Prefabs/UIPrefabs/MidView", mid =>
        {
            Ui<DealingFeedbackView>(mid, "Panel_DealingFeedback").TitleObject = Ui<Text>(mid, "Panel_DealingFeedback/Title").gameObject;
            Ui<UIElement>(mid, "Panel_StackView");
            Child(mid, "Panel_StackView/Missions", true);
            Child(mid, "Panel_StackView/Speeches", true);
            Ui<UIElement>(mid, "Panel_MissionSpawn");
            Ui<StartupScenarioView>(mid, "Panel_Start/StartupButton").gameObject.AddComponent<Animator>();
        });
        Prefab("Prefabs/UIPrefabs/DimView", dim => { });

        // The mid-view panels.
        Prefab("Prefabs/UIPrefabs/StudentMobile", go => go.AddComponent<UIElement>());
        Panel<UIElement>("Student");
        foreach (var name in new[] { "Lecture", "Black", "Tutorial", "StudentTooltip", "HelpPanel", "VideoStream", "StudentBar", "Settings" })
            Panel<UIElement>(name);
        Panel<SeatPlanView>("SeatPlan");
        Panel<UIElement>("WaitSpecLoad", (go, v) => Ui<Text>(go, "Text"));
        Panel<PanelBotSubtextController>("Subtext", (go, v) => Ui<Text>(go, "Text"));
        Panel<PanelMobileBotSubTextController>("MobileSubtext", (go, v) => Ui<Text>(go, "Bubble/Text"));
        Prefab("Prefabs/UIPrefabs/MobileTimelineIcon", go =>
        {
            go.AddComponent<EventTrigger>();
            go.AddComponent<TimelineIconView>().IconBackground = Ui<Image>(go, "IconBackground");
            Ui<EventTrigger>(go, "bubble").gameObject.AddComponent<Image>();
            foreach (var image in new[] { "background", "bubble/Mask/icon", "Slider/Fill Area/Fill" }) Ui<Image>(go, image);
            Ui<Slider>(go, "Slider");
        });
        foreach (var name in new[] { "Timeline", "MobileTimeline" })
        {
            Action<GameObject, TimelineView> timeline = (go, v) =>
            {
                Set(v, "timeSlider", Ui<Slider>(go, "TimeSlider"));
                Set(v, "lectureIconsParent", Child(go, "Icons", true).transform);
                Set(v, "toolTip", (RectTransform)Child(go, "Tooltip", true).transform);
            };
            if (name == "Timeline") Panel<TimelineView>(name, timeline); else Panel<MobileTimelineView>(name, (go, v) => timeline(go, v));
        }
        foreach (var name in new[] { "ActionBar", "MobileActionBar" })
        {
            Action<GameObject, PanelBotActionsController> bar = (go, v) =>
            {
                v.ActivityButton = Ui<Button>(go, "Activity");
                v.TabletButton = Ui<Button>(go, "Tablet");
                v.SmartboardButton = Ui<Button>(go, "Smartboard");
            };
            if (name == "ActionBar") Panel<PanelBotActionsController>(name, bar); else Panel<MobilePanelBotActionsController>(name, (go, v) => bar(go, v));
        }
        Panel<ChatView>("Chat", (go, v) =>
        {
            Ui<InputField>(go, "Input");
            Ui<Button>(go, "SendButton");
            var tab = Ui<ChatViewTab>(go, "TabContainer/Social");
            tab.Type = ChatViewTypes.Social;
            tab.TabTitle = Ui<Text>(tab.gameObject, "Title");
            tab.TabContent = Ui<Text>(tab.gameObject, "Content");
            tab.MidPanel = Child(tab.gameObject, "Mid", true).transform;
            tab.ButtonGlow = Child(tab.gameObject, "Glow", true);
        });
        Prefab("Prefabs/UIPrefabs/StudentBioEntry", go => { go.AddComponent<Button>(); go.AddComponent<LayoutElement>(); Ui<Text>(go, "Text"); });
        Panel<StudentBiosView>("StudentBios", (go, v) =>
        {
            Ui<Text>(go, "Text_StudentBios_Label");
            Ui<VerticalLayoutGroup>(go, "StudentList/StudentNamesMask/StudentNamesHolder");
            Ui<Scrollbar>(go, "StudentList/Scrollbar");
        });
        Prefab("Prefabs/UIPrefabs/ScenarioSetup/StudentTab/StudentNameButton", go =>
        {
            var button = go.AddComponent<StudentNameButton>();
            button.StudentButtonComponent = go.AddComponent<Button>();
            button.StudentName = Ui<Text>(go, "Name");
        });
        Panel<ScenarioInfoView>("ScenarioInfoPanel", (go, v) =>
        {
            v.ContentHolder = (RectTransform)Child(go, "Content", true).transform;
            v.VerticalScrollBar = Ui<Scrollbar>(go, "Scrollbar");
            v.ScenarioDescContentHolder = Child(go, "Content/Description", true);
            v.StudentInfoContent = Ui<ScenarioInfoStudentTabContent>(go, "Content/Students");
            var students = v.StudentInfoContent;
            students.ButtonsHolder = Child(students.gameObject, "Buttons", true);
            (students.Name, students.Stuff) = (Ui<Text>(students.gameObject, "Name"), Ui<Text>(students.gameObject, "Stuff"));
            (students.O_Slider, students.C_Slider, students.E_Slider, students.A_Slider, students.N_Slider) =
                (Ui<Slider>(students.gameObject, "O"), Ui<Slider>(students.gameObject, "C"), Ui<Slider>(students.gameObject, "E"), Ui<Slider>(students.gameObject, "A"), Ui<Slider>(students.gameObject, "N"));
            (students.MaleImage, students.FemaleImage) = (Child(students.gameObject, "Male", true), Child(students.gameObject, "Female", true));
            students.ContentScrollBar = Ui<Scrollbar>(students.gameObject, "Scrollbar");
            v.ScenarioDescriptionTab = Ui<ScenarioInfoViewTab>(go, "DescriptionTab");
            v.ScenarioDescriptionTab.ContentGameObject = v.ScenarioDescContentHolder;
            v.ScenarioDescriptionTab.HighlightedBackground = Child(go, "DescriptionTab/Highlight", true);
        });
        Prefab("Prefabs/UIPrefabs/ActivityIconButton", go => { go.AddComponent<Button>(); Ui<Image>(go, "iconHolder/icon"); Ui<Text>(go, "textHolder/Text"); });
        Panel<ActivityView>("Activity", (go, v) => { Ui<Text>(go, "Wrapper/Text_Activity_Label"); v.ButtonList = Child(go, "Wrapper/ButtonList", true); });
        Panel<QuitConfirmationView>("QuitConfirmation", (go, v) =>
        {
            foreach (var text in new[] { "Text_QuitConfirmation_Label", "Text_Confirmation", "Button_Yes/Text", "Button_No/Text" }) Ui<Text>(go, text);
            Ui<Button>(go, "Button_Yes");
            Ui<Button>(go, "Button_No");
            Ui<Button>(go, "Close_QuitConfirmation");
        });
        Panel<CablePanelView>("CablePanel", (go, v) =>
        {
            Ui<Text>(go, "Image_Mask/Panel/CableText");
            Ui<HorizontalLayoutGroup>(go, "Image_Mask/Panel/Buttons");
            foreach (var plug in new[] { "Plug1Button", "Plug2Button", "Plug3Button" }) Ui<Button>(go, "Image_Mask/Panel/Buttons/" + plug);
        });
        Panel<MissionView>("Mission", (go, v) => { Ui<Text>(go, "Text_Mission_Label"); Child(go, "Missions", true); });
        Panel<TeacherLogView>("TeacherLog", (go, v) =>
        {
            foreach (var tab in new[] { "Methods", "Technology", "Dealing Method" }) Ui<Text>(Ui<Button>(go, "Wrapper/" + tab).gameObject, "Text");
            Ui<Text>(go, "Wrapper/Text_TeacherLog_Label");
            Ui<Text>(go, "Wrapper/Image_Mask/EmptyIndicator_Text");
            Ui<GridLayoutGroup>(go, "Wrapper/Image_Mask/Items_TeacherLog");
        });
        Panel<TutorialBeginView>("TutorialBegin", (go, v) =>
        {
            v.Header = Ui<Text>(go, "Header");
            v.FreeRoamButton = Ui<Button>(go, "FreeRoam");
            Ui<Text>(go, "FreeRoam/Text");
            v.BeginTutorialButton = Ui<Button>(go, "Begin");
        });
        Panel<LectureChangeNotificationController>("LectureChangeNotification", (go, v) => Set(v, "lessonMethodName", Ui<Text>(go, "Text")));
        Panel<ParametersView>("Parameters", (go, v) =>
        {
            foreach (var stat in new[] { "Parameters_Label", "Authoritarian_Avg", "Control_Avg", "Noise_Avg", "Energy_Avg", "Attention_Avg", "Disruptive_Avg", "Involvement_Avg", "Temper_Avg", "Respect_Avg", "Understand_Avg" })
                Ui<Text>(go, "Text_" + stat);
        });
        Panel<TabletView>("Tablet", (go, v) =>
        {
            Ui<Text>(go, "TopBar/TopRight/Clock");
            Ui<Button>(go, "TabletControlButtons/TabletBackButton");
            Ui<Button>(go, "TabletControlButtons/TabletHomeButton");
            Child(go, "TabletAppHolder", true);
        });
        Prefab("Prefabs/UIPrefabs/AppPrefabs/TabletOperatingSystemAppPrefab", go => go.AddComponent<AppView>());
        Prefab("Prefabs/UIPrefabs/MidViewPrefabs/MissionPopup", go =>
        {
            go.AddComponent<Outline>();
            var popup = go.AddComponent<MissionPopupView>();
            Set(popup, "_popupText", Ui<Text>(go, "Text"));
            Set(popup, "_popupTitle", Ui<Text>(go, "Title"));
            Set(popup, "_actionButton", Ui<Button>(go, "Action"));
            Set(popup, "_buttonLabel", Ui<Text>(go, "Action/Label"));
        });
        Panel<SpeechView>("Speech", (go, v) => { Set(v, "speechText", Ui<Text>(go, "Text")); Set(v, "_percentage", Ui<Image>(go, "Percentage")); });
        Prefab("Prefabs/FootstepDecal", go => { });
        Prefab("Prefabs/DestinationMarker", go => { });
        BoardPrefabs();
    }

    [Fact]
    public void GameSceneRunsTheLecture()
    {
        var state = ChooseScenario();
        GameScenePrefabs();
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            // GameScene's world object with its clock: WorldEnabler finds World and runs World.Init.
            var world = new GameObject("World");
            world.SetActive(false);
            world.AddComponent<KarmaTime>();
            world.AddComponent<World>();
            world.AddComponent<WorldEnabler>();
            world.SetActive(true);

            // Each manager World.Init made is the one registered in KarmaManagers.
            var made = world.GetComponent<World>();
            Assert.Same(made, KarmaManagers.World);
            Assert.IsType<InterfaceManager>(KarmaManagers.InterfaceManager);
            foreach (var (name, registered) in new (string, object)[] { ("ClassroomObjectsManager", KarmaManagers.ClassroomObjectsManager), ("ActionFactory", KarmaManagers.ActionFactory),
                ("InterfaceManager", KarmaManagers.InterfaceManager), ("ChatRelay", KarmaManagers.ChatRelay), ("EventManager", KarmaManagers.EventManager), ("AiManager", KarmaManagers.AiManager),
                ("StudentManager", KarmaManagers.StudentManager), ("TabletManager", KarmaManagers.TabletManager), ("BoardManager", KarmaManagers.BoardManager), ("InputManager", KarmaManagers.InputManager),
                ("SnapshotManager", KarmaManagers.SnapshotManager), ("VideoLogManager", KarmaManagers.VideoLogManager), ("NetworkActionRegistrar", world.GetComponent<NetworkActionRegistrar>()) })
            {
                Assert.NotNull(registered);
                Assert.Same(Get<object>(made, name), registered);
            }
            Assert.Equal(InterLevelData.ScenarioEnvironment.Classroom.Students.Select(s => s.DeskNumber), state.NpcAvatars.Keys.OrderBy(k => k));
            var started = new List<(float Time, ExecutableAction Action)>();
            KarmaManagers.EventManager.OnStarted += args => started.Add((KarmaTime.Time, args.ExecutableAction));
            StandIn.Player.Frames(50);
            Assert.Empty(started);

            // The start button: the flow starts the first lesson on its time trigger, and the students decide.
            GameObject.Find("UIPrefab/NewCanvas/MidView/Panel_Start/StartupButton").GetComponent<StartupScenarioView>().Play();
            Assert.True(StandIn.Player.RunUntil(() => started.Any(), 10), "the first lesson never started");
            Assert.IsType<TeacherIntroQuestionExecutable>(started[0].Action);
            Assert.Equal(((TimeTrigger)state.Scenario.Flow.LectureActions[0].Triggers[0]).Time, started[0].Time, 1);
            Assert.True(StandIn.Player.RunUntil(() => started.Any(s => s.Action.Actor is StudentAvatar), 60 * 50), "no student decided");
            var decided = started.First(s => s.Action.Actor is StudentAvatar);
            Assert.InRange(decided.Time, InterLevelData.ScenarioEnvironment.Classroom.MisbehaviourLimitLower, InterLevelData.ScenarioEnvironment.Classroom.MisbehaviourLimitUpper);
            Assert.Contains(state.Scenario.RewardingSettings.Actions, a => a.GetType() == decided.Action.Action.GetType());
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", log.ToString());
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
