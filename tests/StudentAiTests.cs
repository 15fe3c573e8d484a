using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Assets.Scripts;
using Assets.Scripts.Avatars;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.AISettingsNamespace.Reasoner;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;
using Xunit;

/// <summary>
/// J9: the students' AI during a lecture, with the managers World.Init creates. The classroom, teacher and
/// student prefabs exist only in the Unity editor: the test builds the objects they hold.
/// </summary>
public class StudentAiTests
{
    /// <summary>World.Update's and World.FixedUpdate's part once the lecture has started.</summary>
    private class Lecture : MonoBehaviour
    {
        private float _gameTime;

        private void Update()
        {
            _gameTime += KarmaTime.DeltaTime;
            KarmaManagers.EventManager.Update();
            KarmaManagers.StudentManager.Update();
            KarmaManagers.AiManager.Update(_gameTime);
        }

        private void FixedUpdate() { KarmaManagers.AiManager.FixedUpdate(); }
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>The shipped scenario 1 started as World.Init starts it, its students on GameObjects; returns them.</summary>
    private static List<StudentAvatar> StartLecture()
    {
        Game.NewEngine();
        Game.Boot();
        UnityEngine.Random.InitState(7);
        var path = Path.Combine(Game.StreamingAssets, "Scenarios", Localizer.Instance.CurrentLanguage.ToString(), "1", "gameState.xml");
        var gameState = InterLevelData.ScenarioManager.LoadGameStateByStr(File.ReadAllText(path));
        var state = InterLevelData.UnityGameState = KarmaUtils.GetUnityGameState(gameState, -1, false);
        new GameObject("Audio").AddComponent<AudioManager>();
        var world = new GameObject("World");
        world.AddComponent<KarmaTime>();
        state.AmbientAvatar = world.AddComponent<AmbientAvatar>();

        // CreateScene: the classroom prefab, the teacher prefab and a student prefab a desk.
        var classroomView = new GameObject("Classroom");
        Child(classroomView, "SpecBounds").AddComponent<BoxCollider>();
        foreach (var name in new[] { "TeacherStart", "PresentationSlot", "CorridorSlot", "ClassroomBack", "Waypoints_Lecture", "ogr_masalari", "ogr_sandalyeleri" })
            Child(classroomView, name);
        var board = new GameObject("Akilli_Tahta");
        Child(Child(board, "ekran2"), "SpecSmartBoardScreen");
        Child(Child(board, "ekran1"), "SpecBlackBoardScreen");
        var classroom = new Classroom { Visual = new ClassroomVisual { ClassRoomStates = new List<ClassRoomState> { new ClassRoomState { SeatLocations = new List<SeatLocation>(), DeskLocations = new List<DeskLocation>() } } } };
        KarmaManagers.ClassroomObjectsManager = new ClassroomObjectsManager(classroom, classroomView, state.NpcAvatars);

        var teacherView = new GameObject("Teacher2");
        Child(teacherView, "ItemSlots");
        Child(teacherView, "Camera").AddComponent<Camera>().gameObject.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
        teacherView.AddComponent<Animator>();
        teacherView.AddComponent<AudioSource>();
        teacherView.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        var teacher = state.TeacherAvatar = teacherView.AddComponent<TeacherAvatar>();
        teacher.AvatarId = -1;
        teacher.Teacher = state.Teacher;

        // The misbehaviour icon that KarmaResources' inspector list holds.
        var icon = new GameObject("StudentMisbehaviourIcon");
        icon.SetActive(false);
        icon.AddComponent<Animator>();
        var iconComponent = icon.AddComponent<StudentMisbehaviourIcon>();
        typeof(StudentMisbehaviourIcon).GetField("iconHolder", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(iconComponent, Child(icon, "Icon").AddComponent<SpriteRenderer>());
        var karmaResources = UnityEngine.Object.FindObjectOfType<KarmaResources>();
        var resources = (Dictionary<ResourceType, UnityEngine.Object>)typeof(KarmaResources).GetField("ResourcePaths", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(karmaResources);
        resources[ResourceType.StudentMisbehaviourIcon] = iconComponent;

        var students = new List<StudentAvatar>();
        foreach (var student in InterLevelData.ScenarioEnvironment.Classroom.Students)
        {
            var studentView = new GameObject(student.Name);
            studentView.SetActive(false);
            studentView.AddComponent<Animator>();
            studentView.AddComponent<StudentAnimController>();
            Child(studentView, "Body").AddComponent<SkinnedMeshRenderer>();
            var avatar = studentView.AddComponent<StudentAvatar>();
            avatar.ExecutableIconHolder = Child(studentView, "ExecutableIconHolder");
            studentView.SetActive(true);
            avatar.Init(new StudentAvatarParameters
            {
                Student = student,
                AiSettings = state.Scenario.AISettings,
                PersonalEnvironment = new PersonalEnvironment { ChairSitSlot = Child(classroomView, "Chair" + student.DeskNumber).transform }
            });
            state.NpcAvatars[student.DeskNumber] = avatar;
            avatar.AvatarId = student.DeskNumber;
            students.Add(avatar);
        }

        // World.Init's managers, in its order.
        KarmaManagers.ActionFactory = new ActionFactory();
        var ui = (NullInterfaceManager)RuntimeHelpers.GetUninitializedObject(typeof(NullInterfaceManager));
        typeof(NullInterfaceManager).GetProperty("Windows", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(ui, new Dictionary<PanelTypes, List<Assets.Scripts.UI.UIElement>>());
        KarmaManagers.InterfaceManager = ui;
        KarmaManagers.ChatRelay = world.AddComponent<ChatRelay>();
        KarmaManagers.EventManager = new EventManager();
        KarmaManagers.AiManager = new AiManager();
        KarmaManagers.StudentManager = new StudentManager();

        // OnScenarioStartClicked: the clock runs and World's updates drive the managers.
        KarmaTime.IsPaused = false;
        world.AddComponent<Lecture>();
        return students;
    }

    /// <summary>A student (average personality) with the reasoner AiManager gives it on the shipped data, its mind at 50/50/50.</summary>
    private static Student NewStudent()
    {
        var data = new SimpleReasonerData();
        data.ReadConfFile(File.ReadAllText(Path.Combine(Game.StreamingAssets, "AI", "SimpleReasonerData.txt")));
        var student = new Student("Ada");
        student.InitializeReasoner(typeof(SimpleReasoner), data);
        student.OverrideMindWithSnapshot(new MindSnapshot { Concentration = 50, Enjoyment = 50, Knowledge = 50 });
        return student;
    }

    private static int Count(StudentAvatar student, List<StudentAction> actions, Type type)
    {
        var random = new System.Random(3);
        return Enumerable.Range(0, 400).Count(_ => student.Decide(actions, InterLevelData.UnityGameState.TeacherAvatar, random) == type);
    }

    [Fact]
    public void StudentsChooseScenarioActionsMisbehaveAfterTheLowerLimitAndARightDealLowersTheMisbehaviour()
    {
        var students = StartLecture();
        var scenarioActions = InterLevelData.UnityGameState.Scenario.RewardingSettings.Actions.OfType<StudentAction>().ToList();
        var data = AiManager.SimpleReasonerData.ActionDictionary;
        var started = new List<(float Time, Assets.Scripts.Actions.ExecutableAction Action, MindSnapshot Mind)>();
        KarmaManagers.EventManager.OnStarted += args =>
        {
            if (args.ExecutableAction.Actor is StudentAvatar actor) started.Add((KarmaTime.Time, args.ExecutableAction, actor.Student.GetMindSnapshot()));
        };
        var classroom = InterLevelData.ScenarioEnvironment.Classroom;

        Assert.True(StandIn.Player.RunUntil(() => started.Any(s => s.Action.Action.IsMisbehaviour), 300 * 50), "no student misbehaved");
        StandIn.Player.Frames(5 * 50);
        var (_, misbehaviour, mind) = started.First(s => s.Action.Action.IsMisbehaviour);
        var student = (StudentAvatar)misbehaviour.Actor;
        Assert.Contains(misbehaviour, student.CurrentActions);
        Assert.True(student.Student.GetMindSnapshot().Concentration < mind.Concentration && student.Student.GetMindSnapshot().Enjoyment > mind.Enjoyment);

        // Every student has chosen an action from the scenario's list that the reasoner data enables, between the limits.
        StandIn.Player.RunUntil(() => KarmaTime.Time > classroom.MisbehaviourLimitUpper, 60 * 50);
        Assert.Equal(students, started.Where(s => s.Time <= classroom.MisbehaviourLimitUpper).Select(s => s.Action.Actor).Distinct().OrderBy(a => a.AvatarId));
        Assert.True(started.Min(s => s.Time) >= classroom.MisbehaviourLimitLower);
        Assert.All(started, s => Assert.True(scenarioActions.Any(a => a.GetType() == s.Action.Action.GetType()) && data[s.Action.Action.GetType()].Enabled));

        // The teacher's deals, as TeacherExecutableAction.Completing applies them to the misbehaviour.
        var misbehaviours = scenarioActions.Where(a => a.IsMisbehaviour).ToList();
        var type = misbehaviour.Action.GetType();
        var before = Count(student, misbehaviours, type);
        var teacher = InterLevelData.UnityGameState.TeacherAvatar;
        var wrong = (Assets.Scripts.Actions.TeacherExecutableAction)KarmaManagers.ActionFactory.CreateAction(typeof(TeacherYell), teacher, student);
        Assert.Equal(-1, student.ApplyDealMethod(wrong, misbehaviour));
        Assert.Equal(before, Count(student, misbehaviours, type));

        var rightType = typeof(BaseAction).Assembly.GetType(data[type].CorrectDealDictionary.Keys.First());
        var right = (Assets.Scripts.Actions.TeacherExecutableAction)KarmaManagers.ActionFactory.CreateAction(rightType, teacher, student);
        Assert.Equal(1, student.ApplyDealMethod(right, misbehaviour));
        Assert.True(Count(student, misbehaviours, type) < before * 3 / 4);
    }

    // MindTests holds each kind's effect and the main deal results; these are the rules it leaves out.
    [Theory]
    [InlineData(5f, false, 46, 52)] // five units away: half the effect
    [InlineData(0f, true, 34, 58)]  // forced: twice the effect
    public void DistanceDividesAndForcingDoublesAMisbehavioursEffect(float distance, bool forced, int concentration, int enjoyment)
    {
        var student = NewStudent();

        var mind = student.UpdateMind(new MindUpdateParams { AppliedAction = new Sleep { IsMisbehaviour = true }, DistanceToAction = distance, IsForced = forced, DeltaTime = 2 });

        Assert.Equal((concentration, enjoyment, 50), (mind.Concentration, mind.Enjoyment, mind.Knowledge));
    }

    [Theory]
    [InlineData(typeof(TeacherLookAtStudent), -1, 48)] // a deal in the data, but not one of Sleep's correct deals
    [InlineData(typeof(TeacherIntroQuestion), 0, 50)]  // a teacher action the data does not list as a deal
    public void ADealNotListedForTheMisbehaviourIsNotCorrect(Type deal, int result, int concentration)
    {
        var student = NewStudent();

        Assert.Equal(result, student.ApplyDealMethod((BaseAction)Activator.CreateInstance(deal), new Sleep { IsMisbehaviour = true }));
        Assert.Equal(concentration, student.GetMindSnapshot().Concentration);
    }
}
