/*
 * Checks each kind of flow trigger as the game polls it. Each trigger is first saved and reloaded
 * with the shipped lesson plan. TriggerMediator.CreateMediator and SetCheckFunction then turn it
 * into a Func<bool> bound to the given flow actions, avatars, teacher and listeners. Classroom
 * sets up a fresh engine with an audio manager, a teacher, students 1 and 2 and an unpaused
 * KarmaTime, so time-based checks advance as StandIn.Player runs frames. The tests then change the
 * clock, an avatar's triggered volumes or its action history, and compare what the check returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using Xunit;

/// <summary>
/// The conditions of the flow's triggers as the game polls them: each trigger is saved in a lesson plan and loaded
/// back (as a flow holds it), turned into its mediator by TriggerMediator.CreateMediator and given its check
/// function as FlowManager does.
/// </summary>
public class TriggerTests
{
    /// <summary>The trigger in a tuple of the shipped flow, through SaveLessonPlan and LoadLessonPlan.</summary>
    private static T Reloaded<T>(T trigger) where T : KarmaTrigger
    {
        var manager = new ScenarioManager();
        var state = ScenarioManagerTests.LoadShippedGameState();
        state.Scenario.Flow.TriggersActions.Add(new TriggerActionsTuple { Triggers = { trigger }, Actions = { new TeacherSayName() } });
        // Single needs the shipped flow to have no TriggersActions tuples of its own, because only
        // the added tuple may come back.
        return (T)ScenarioManagerTests.ThroughFile(path => manager.SaveLessonPlan(state, path), manager.LoadLessonPlan).TriggersActions.Single().Triggers.Single();
    }

    private static Func<bool> Check(KarmaTrigger trigger, Dictionary<int, NpcAvatar> npcs = null, TeacherAvatar teacher = null, List<FlowEntry> listeners = null, List<ExecutableAction> flowActions = null)
    {
        var mediator = TriggerMediator.CreateMediator(trigger);
        // The mission list is always empty and flow actions default to an empty list, while npcs,
        // teacher and listeners are passed on as given, possibly null.
        mediator.SetCheckFunction(flowActions ?? new List<ExecutableAction>(), new List<MissionMediator>(), npcs, teacher, listeners);
        return mediator.Check;
    }

    /// <summary>A running lesson clock, the teacher (id -1) and students 1 and 2, as the classroom scene holds them.</summary>
    private static Dictionary<int, NpcAvatar> Classroom(out TeacherAvatar teacher)
    {
        Game.NewEngine();
        // The AudioManager object is created before the teacher, and KarmaTime is added afterwards
        // on a World object and unpaused.
        new GameObject("AudioManager").AddComponent<AudioManager>();
        teacher = Scene.Teacher();

        var npcs = new Dictionary<int, NpcAvatar>();
        foreach (var id in new[] { 1, 2 })
        {
            npcs[id] = new GameObject("Student" + id).AddComponent<NpcAvatar>();
            npcs[id].AvatarId = id;
        }

        new GameObject("World").AddComponent<KarmaTime>();
        KarmaTime.IsPaused = false;
        return npcs;
    }

    /// <summary>
    /// Takes "teacher" or a student id in text; any other text makes int.Parse throw.
    /// </summary>
    private static Avatar Who(string who, TeacherAvatar teacher, Dictionary<int, NpcAvatar> npcs) => who == "teacher" ? (Avatar)teacher : npcs[int.Parse(who)];

    [Theory]
    [InlineData(60f, new[] { "Intro" })]           // the clock must pass the time, not reach it
    [InlineData(60.5f, new[] { "Intro", "Mid" })]
    public void ShippedFlowTimeTriggersFireOnceTheClockPassesTheirTime(float clock, string[] fired)
    {
        var flow = ScenarioManagerTests.LoadShippedGameState().Scenario.Flow;
        // Keys by each lecture action's name; each action must hold exactly one trigger.
        var checks = flow.LectureActions.ToDictionary(t => t.Name, t => Check(t.Triggers.Single()));

        var before = KarmaTime.Time;
        // The clock is set only while the checks are evaluated and is restored afterwards. From
        // the rows, Mid fires at 60.5 but not at 60.
        KarmaTime.Time = clock;
        var firing = checks.Where(c => c.Value()).Select(c => c.Key).ToList();
        KarmaTime.Time = before;

        // The comparison is a sequence, so the firing names must come out in the flow's order.
        Assert.Equal(fired, firing);
    }

    [Theory]
    [InlineData(1, "1", true)]
    [InlineData((int)SpecialReceiverId.teacher, "teacher", true)]
    [InlineData(1, "2", false)]        // another student in the volume
    [InlineData((int)SpecialReceiverId.teacher, "1", false)]
    [InlineData((int)SpecialReceiverId.all, "2", true)]   // anyone in the volume
    public void VolumeTriggerFiresAfterItsDelayWhileTheTrespasserIsInTheVolume(int trespasser, string inside, bool fires)
    {
        var npcs = Classroom(out var teacher);
        var check = Check(Reloaded(new VolumeTrigger { VolumeName = "Door", VolumeTrespasserId = trespasser, Time = 0.5f }), npcs, teacher);
        // The trespasser is placed inside the volume before polling begins.
        Who(inside, teacher, npcs).TriggeredVolumes.Add("Door");

        // The first poll is false because the 0.5 delay has not passed yet.
        Assert.False(check());
        // Polls for at most 120 frames.
        Assert.Equal(fires, StandIn.Player.RunUntil(check, 120));
    }

    [Theory]
    [InlineData("1", true, false, false, 2, true)]     // a student completed the prototype's type
    [InlineData("1", false, false, false, 2, false)]   // still running
    [InlineData("1", false, true, false, 2, true)]     // TrigsAtStart: a started one counts
    [InlineData("1", true, false, true, 1, true)]      // the field check: the same target
    [InlineData("1", true, false, true, 2, false)]     // the field check: another target
    [InlineData(null, false, false, false, 2, false)]  // nobody did it
    public void PrototypeTriggerFiresWhenAnAvatarsHistoryMatchesThePrototype(string actor, bool completed, bool trigsAtStart, bool fieldsCheck, int prototypeTarget, bool fires)
    {
        var npcs = Classroom(out var teacher);
        // The executed action targets 1, so with the field check on only a prototype target of 1
        // matches.
        var prototype = new TeacherSayName { TargetId = prototypeTarget };
        var check = Check(Reloaded(new PrototypeTrigger { ActionPrototypes = { prototype }, TrigsAtStart = trigsAtStart, PrototypeFieldsCheck = fieldsCheck }), npcs, teacher);
        if (actor != null)
        {
            var exec = new TeacherSayNameExecutable { Action = new TeacherSayName { TargetId = 1 }, Actor = Who(actor, teacher, npcs) };
            // Fire alone leaves the action running; Stop(Success) completes it. The three frames
            // let the history record either state.
            exec.Fire();
            if (completed)
                exec.Stop(ActionState.Success);
            StandIn.Player.Frames(3);
        }

        // Polls for at most 10 frames.
        Assert.Equal(fires, StandIn.Player.RunUntil(check, 10));
    }

    [Fact]
    public void PrototypeTriggerFiresWhenAnyAvatarsMatchingActionHasEnded()
    {
        var npcs = Classroom(out var teacher);
        // The prototype targets 2 and the executions target 1, but with no field check a matching
        // type is enough.
        var check = Check(Reloaded(new PrototypeTrigger { ActionPrototypes = { new TeacherSayName { TargetId = 2 } } }), npcs, teacher);
        foreach (var id in new[] { 1, 2 })
        {
            var exec = new TeacherSayNameExecutable { Action = new TeacherSayName { TargetId = 1 }, Actor = npcs[id] };
            exec.Fire();
            // Student 1's action is left running, while student 2's is completed.
            if (id == 2)
                exec.Stop(ActionState.Success);
        }
        StandIn.Player.Frames(3);

        Assert.True(StandIn.Player.RunUntil(check, 10));
    }

    [Fact]
    public void ActionTriggerAtStartFiresAfterItsDelayEvenOnceTheActionHasEnded()
    {
        var npcs = Classroom(out var teacher);
        var exec = new TeacherSayNameExecutable { Action = new TeacherSayName { TargetId = 1 }, Actor = teacher };
        // ActionId points at this execution's action, which is handed over as the only flow
        // action.
        var check = Check(Reloaded(new ActionTrigger { ActionId = exec.Action.Id, TrigsAtStart = true, Time = 0.5f }), npcs, teacher, flowActions: new List<ExecutableAction> { exec });

        exec.Fire();
        // The action has both started and ended before the first poll, yet TrigsAtStart still
        // fires once the 0.5 delay passes.
        exec.Stop(ActionState.Success);

        Assert.True(StandIn.Player.RunUntil(check, 120));
    }

    [Theory]
    [InlineData(new[] { "TeacherIntroQuestion", "TeacherMidBook" }, true)]
    [InlineData(new[] { "TeacherIntroQuestion" }, false)]
    public void LectureAddTriggerFiresWhenAListenerHoldsALectureOfItsType(string[] listened, bool fires)
    {
        var listeners = new List<FlowEntry>();
        foreach (var name in listened)
        {
            var lecture = (BaseAction)Activator.CreateInstance(typeof(BaseAction).Assembly.GetType("ScenarioManagerLibrary.LectureFlowNamespace." + name));
            // Each lecture is wrapped in its own executable type and put in a FlowEntry with a
            // time trigger at 0.
            var exec = (ExecutableAction)Activator.CreateInstance(lecture.GetExecutableType());
            exec.Action = lecture;
            listeners.Add(new FlowEntry(TriggerMediatorSet.CreateTimeTrigger(0), exec));
        }
        // No avatars or teacher are needed; only the listeners' lecture types are compared with
        // TeacherMidBook.
        var check = Check(Reloaded(new LectureAddTrigger { LectureAction = new TeacherMidBook() }), listeners: listeners);

        // Evaluated once, with no frames run.
        Assert.Equal(fires, check());
    }
}
