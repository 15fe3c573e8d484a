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
        var data = new SimpleReasonerData();
        data.ReadConfFile(File.ReadAllText(Path.Combine(Game.StreamingAssets, "AI", "SimpleReasonerData.txt")));
        var student = env.Classroom.Students.Single(s => s.Name == name);
        student.OverrideMindWithSnapshot(Start);
        student.InitializeReasoner(state.Scenario.AISettings.Reasoner.GetType(), data);
        return student;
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

    [Theory]
    [InlineData("TeacherLookAtStudent", "Texting", 1)] // a correct deal in the data
    [InlineData("TeacherYell", "Texting", -1)]         // a wrong deal
    [InlineData("TeacherLookAtStudent", "TakeNote", 0)] // not a misbehaviour
    public void DealThroughTheReasonerReturnsItsResultAndMovesConcentrationThatWay(string deal, string target, int expected)
    {
        var student = ShippedStudent("Ayse");
        Func<string, BaseAction> make = n => (BaseAction)Activator.CreateInstance(typeof(BaseAction).Assembly.GetType("ScenarioManagerLibrary.LectureFlowNamespace." + n));

        var result = student.ApplyDealMethod(make(deal), make(target));

        Assert.Equal(expected, result);
        Assert.Equal(expected, Math.Sign(student.GetMindSnapshot().Concentration - Start.Concentration));
    }
}
