/*
 * Runs shipped scenario 1 as a live lecture and checks the students' AI: which actions they start,
 * when they start them, and how a teacher's deal changes their later choices. StartLecture builds
 * each student's GameObject by hand, initialises its StudentAvatar, registers it by desk number,
 * then creates the managers and adds a Lecture component that drives them every frame. The test
 * records every student action start from EventManager.OnStarted and runs frames past the
 * misbehaviour limits. It then samples Decide with a fixed seed before and after a wrong deal and
 * a right one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Avatars;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// The students' AI during a lecture, with the managers World.Init creates. The classroom, teacher and
/// student prefabs exist only in the Unity editor: the test builds the objects they hold.
/// </summary>
public class StudentAiTests
{
    /// <summary>World.Update's and World.FixedUpdate's part once the lecture has started.</summary>
    private class Lecture : MonoBehaviour
    {
        /// <summary>
        /// Game time is summed from KarmaTime.DeltaTime and handed to AiManager; it starts at zero
        /// when Lecture is added.
        /// </summary>
        private float _gameTime;

        private void Update()
        {
            _gameTime += KarmaTime.DeltaTime;
            // Events come first, then students, then the AI, each frame.
            KarmaManagers.EventManager.Update();
            KarmaManagers.StudentManager.Update();
            KarmaManagers.AiManager.Update(_gameTime);
        }

        /// <summary>
        /// AiManager's fixed step runs apart from the per-frame update.
        /// </summary>
        private void FixedUpdate() { KarmaManagers.AiManager.FixedUpdate(); }
    }

    /// <summary>The shipped scenario 1 started as World.Init starts it, its students on GameObjects; returns them.</summary>
    private static List<StudentAvatar> StartLecture()
    {
        var (classroomView, world) = Scene.StartLecture();
        var state = InterLevelData.UnityGameState;

        Scene.MisbehaviourIcon();

        var students = new List<StudentAvatar>();
        foreach (var student in InterLevelData.ScenarioEnvironment.Classroom.Students)
        {
            var studentView = new GameObject(student.Name);
            // The object stays inactive while its components are added, so Unity defers their
            // Awake calls until SetActive(true), when the Animator, StudentAnimController, Body
            // renderer and icon holder all exist.
            studentView.SetActive(false);
            studentView.AddComponent<Animator>();
            studentView.AddComponent<StudentAnimController>();
            Child(studentView, "Body").AddComponent<SkinnedMeshRenderer>();
            var avatar = studentView.AddComponent<StudentAvatar>();
            avatar.ExecutableIconHolder = Child(studentView, "ExecutableIconHolder");
            studentView.SetActive(true);
            // Init runs only after activation, with the chair slot taken from the classroom child
            // named after the desk number.
            avatar.Init(new StudentAvatarParameters
            {
                Student = student,
                AiSettings = state.Scenario.AISettings,
                PersonalEnvironment = new PersonalEnvironment { ChairSitSlot = Child(classroomView, "Chair" + student.DeskNumber).transform }
            });
            // Later the test compares this list with the actors ordered by AvatarId, so that check
            // holds only if the classroom lists its students in desk order.
            state.NpcAvatars[student.DeskNumber] = avatar;
            avatar.AvatarId = student.DeskNumber;
            students.Add(avatar);
        }

        // World.Init's managers, in its order.
        Scene.InitManagers(world);
        // These follow InitManagers, in World.Init's order.
        KarmaManagers.AiManager = new AiManager();
        KarmaManagers.StudentManager = new StudentManager();

        // OnScenarioStartClicked: the clock runs and World's updates drive the managers.
        KarmaTime.IsPaused = false;
        // Lecture is added last, so its first Update finds every manager already set.
        world.AddComponent<Lecture>();
        return students;
    }

    private static int Count(StudentAvatar student, List<StudentAction> actions, Type type)
    {
        // Each call makes a fresh Random(3), so two counts for the same student and actions differ
        // only through the student's state, never through the draws.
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
            // Only student actors are recorded, each with the game time and the student's mind at
            // the moment the action starts.
            if (args.ExecutableAction.Actor is StudentAvatar actor) started.Add((KarmaTime.Time, args.ExecutableAction, actor.Student.GetMindSnapshot()));
        };
        var classroom = InterLevelData.ScenarioEnvironment.Classroom;

        // Waits at most 300 * 50 frames for the first misbehaviour to start.
        Assert.True(StandIn.Player.RunUntil(() => started.Any(s => s.Action.Action.IsMisbehaviour), 300 * 50), "no student misbehaved");
        // The extra frames let the running misbehaviour move the mind before it is compared with
        // the snapshot taken at its start.
        StandIn.Player.Frames(5 * 50);
        var (_, misbehaviour, mind) = started.First(s => s.Action.Action.IsMisbehaviour);
        var student = (StudentAvatar)misbehaviour.Actor;
        Assert.Contains(misbehaviour, student.CurrentActions);
        Assert.True(student.Student.GetMindSnapshot().Concentration < mind.Concentration && student.Student.GetMindSnapshot().Enjoyment > mind.Enjoyment);

        // Every student has chosen an action from the scenario's list that the reasoner data enables, between the limits.
        StandIn.Player.RunUntil(() => KarmaTime.Time > classroom.MisbehaviourLimitUpper, 60 * 50);
        Assert.Equal(students, started.Where(s => s.Time <= classroom.MisbehaviourLimitUpper).Select(s => s.Action.Actor).Distinct().OrderBy(a => a.AvatarId));
        // No action starts before the lower limit.
        Assert.True(started.Min(s => s.Time) >= classroom.MisbehaviourLimitLower);
        // Indexing the reasoner data by type means every started action's type must have an entry
        // there.
        Assert.All(started, s => Assert.True(scenarioActions.Any(a => a.GetType() == s.Action.Action.GetType()) && data[s.Action.Action.GetType()].Enabled));

        // The teacher's deals, as TeacherExecutableAction.Completing applies them to the misbehaviour.
        var misbehaviours = scenarioActions.Where(a => a.IsMisbehaviour).ToList();
        var type = misbehaviour.Action.GetType();
        // This is the baseline count of picks of the observed misbehaviour among the scenario's
        // misbehaviours.
        var before = Count(student, misbehaviours, type);
        var teacher = InterLevelData.UnityGameState.TeacherAvatar;
        var wrong = (Assets.Scripts.Actions.TeacherExecutableAction)KarmaManagers.ActionFactory.CreateAction(typeof(TeacherYell), teacher, student);
        Assert.Equal(-1, student.ApplyDealMethod(wrong, misbehaviour));
        // A wrong deal returns -1 and leaves the count exactly as it was.
        Assert.Equal(before, Count(student, misbehaviours, type));

        // The first correct-deal key is a type name resolved in the library assembly; GetType
        // returns null if no such type exists there.
        var rightType = typeof(BaseAction).Assembly.GetType(data[type].CorrectDealDictionary.Keys.First());
        var right = (Assets.Scripts.Actions.TeacherExecutableAction)KarmaManagers.ActionFactory.CreateAction(rightType, teacher, student);
        Assert.Equal(1, student.ApplyDealMethod(right, misbehaviour));
        // Integer division sets the bar: with before = 100, 100 * 3 / 4 = 75, so the count must
        // fall to 74 or less.
        Assert.True(Count(student, misbehaviours, type) < before * 3 / 4);
    }
}
