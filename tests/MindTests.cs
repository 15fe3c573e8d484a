using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.AISettingsNamespace.Reasoner;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using Xunit;

/// <summary>A student's mind through Student, with the reasoner the shipped scenario names and the shipped reasoner data.</summary>
public class MindTests
{
    private static readonly MindSnapshot Start = new MindSnapshot { Concentration = 50, Enjoyment = 50, Knowledge = 50 };

    /// <summary>A classroom student with its reasoner set up as AiManager does it.</summary>
    private static Student ShippedStudent(string name)
    {
        var manager = new ScenarioManager();
        var env = manager.LoadScenarioEnvironment(Path.Combine(Game.StreamingAssets, "Environments", "English", "Classroom.xml"));
        var state = manager.LoadGameState(ScenarioManagerTests.GameStatePath);
        var student = env.Classroom.Students.Single(s => s.Name == name);
        student.OverrideMindWithSnapshot(Start);
        student.InitializeReasoner(state.Scenario.AISettings.Reasoner.GetType(), ShippedReasonerData());
        return student;
    }

    /// <summary>A student (average personality) with the reasoner AiManager gives it on the shipped data, its mind at 50/50/50.</summary>
    private static Student AverageStudent()
    {
        var student = new Student("Ada");
        student.InitializeReasoner(typeof(SimpleReasoner), ShippedReasonerData());
        student.OverrideMindWithSnapshot(Start);
        return student;
    }

    private static SimpleReasonerData ShippedReasonerData()
    {
        var data = new SimpleReasonerData();
        data.ReadConfFile(File.ReadAllText(Path.Combine(Game.StreamingAssets, "AI", "SimpleReasonerData.txt")));
        return data;
    }

    [Fact]
    public void DecidePicksOnlyAmongTheGivenEnabledActions()
    {
        var student = ShippedStudent("Mehmet");
        var actions = new List<StudentAction> { new Texting { IsMisbehaviour = true }, new Daydream { IsMisbehaviour = true }, new TakeNote() };
        var avg = new TeacherParams { ConcentrationAvg = 50 };

        var picks = Enumerable.Range(0, 200).Select(seed => student.Decide(actions, avg, 3, new Random(seed))).Distinct().ToList();

        // Daydream is disabled in the shipped reasoner data.
        Assert.Equal(new[] { typeof(TakeNote), typeof(Texting) }, picks.OrderBy(t => t.Name));
        Assert.Null(student.Decide(new List<StudentAction> { new Daydream { IsMisbehaviour = true } }, avg, 3, new Random(1)));
    }

    // An Average student (every trait 0.5) from 50/50/50, for two game minutes.
    [Theory]
    [InlineData("Texting", true, false, 36, 57, 50)]        // a misbehaviour (High severity) costs concentration, adds enjoyment
    [InlineData("TakeNote", false, false, 52, 50, 51)]      // another student action
    [InlineData("TeacherMidBook", false, false, 48, 49, 54)] // a lecture teaches, tires
    [InlineData("TeacherIdle", false, false, 46, 48, 50)]
    [InlineData("TeacherSayName", false, true, 56, 48, 50)]  // a teacher action dealing with a student action
    public void UpdateMindMovesTheSnapshotAsTheActionSays(string action, bool misbehaviour, bool dealing, int concentration, int enjoyment, int knowledge)
    {
        var student = new Student();
        student.OverrideMindWithSnapshot(Start);
        var applied = (BaseAction)Activator.CreateInstance(typeof(BaseAction).Assembly.GetType("ScenarioManagerLibrary.LectureFlowNamespace." + action));
        applied.IsMisbehaviour = misbehaviour;
        applied.SeverityLevel = SeverityLevel.High;

        var snapshot = student.UpdateMind(new MindUpdateParams { AppliedAction = applied, TargetAction = dealing ? new Texting() : null, DeltaTime = 2 });

        Assert.Equal(new[] { concentration, enjoyment, knowledge }, new[] { snapshot.Concentration, snapshot.Enjoyment, snapshot.Knowledge });
        Assert.Equal(snapshot.Concentration, student.GetMindSnapshot().Concentration);
    }

    // Ayse is a Learner (A 0.6, N 0.3): a correct deal adds 10*(0.5+A), a wrong one takes 2*(0.5+N).
    [Theory]
    [InlineData("TeacherLookAtStudent", "Texting", 1, 61)] // a correct deal in the data
    [InlineData("TeacherYell", "Texting", -1, 48)]         // a wrong deal
    [InlineData("TeacherLookAtStudent", "TakeNote", 0, 50)] // not a misbehaviour
    [InlineData("TeacherIntroQuestion", "Sleep", 0, 50)]   // a teacher action the data does not list as a deal
    public void DealThroughTheReasonerReturnsItsResultAndMovesConcentrationThatWay(string deal, string target, int expected, int concentration)
    {
        var student = ShippedStudent("Ayse");
        Func<string, BaseAction> make = n => (BaseAction)Activator.CreateInstance(typeof(BaseAction).Assembly.GetType("ScenarioManagerLibrary.LectureFlowNamespace." + n));

        var result = student.ApplyDealMethod(make(deal), make(target));

        Assert.Equal(expected, result);
        Assert.Equal(concentration, student.GetMindSnapshot().Concentration);
    }

    // Sleep, a misbehaviour, on an average student from 50/50/50 (the cases above are at distance 0, unforced).
    [Theory]
    [InlineData(5f, false, 46, 52)] // five units away: half the effect
    [InlineData(0f, true, 34, 58)]  // forced: twice the effect
    public void DistanceDividesAndForcingDoublesAMisbehavioursEffect(float distance, bool forced, int concentration, int enjoyment)
    {
        var student = AverageStudent();

        var mind = student.UpdateMind(new MindUpdateParams { AppliedAction = new Sleep { IsMisbehaviour = true }, DistanceToAction = distance, IsForced = forced, DeltaTime = 2 });

        Assert.Equal((concentration, enjoyment, 50), (mind.Concentration, mind.Enjoyment, mind.Knowledge));
    }
}
