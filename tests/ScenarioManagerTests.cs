/*
 * Checks ScenarioManager against the shipped scenario, environment and visual data with no engine
 * running: loading, saving and reloading game states and lesson plans, and cloning and serializing
 * single actions and params. Some cases edit the shipped game-state XML in memory and load it
 * through LoadGameStateByStr, so one file covers several variants. Others write through a
 * temporary file and read it back.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using Xunit;

/// <summary>ScenarioManager on the shipped data, as the Loader and the lesson plan view use it (no engine).</summary>
public class ScenarioManagerTests
{
    /// <summary>
    /// Other test classes use this shipped scenario path as well, so it is internal.
    /// </summary>
    internal static string GameStatePath => Path.Combine(Game.StreamingAssets, "Scenarios", "English", "1", "gameState.xml");

    internal static GameState LoadShippedGameState() => new ScenarioManager().LoadGameState(GameStatePath);

    /// <summary>What <paramref name="load"/> reads back from the temp file <paramref name="save"/> wrote.</summary>
    internal static T ThroughFile<T>(Action<string> save, Func<string, T> load)
    {
        // A new GUID in the name keeps parallel tests from sharing a file.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        try
        {
            save(path);
            return load(path);
        }
        finally
        {
            // The file is removed whether save or load throws. File.Delete does not throw when
            // save never created it.
            File.Delete(path);
        }
    }

    [Fact]
    public void ShippedVisualsEnvironmentAndGameStateLoad()
    {
        var manager = new ScenarioManager();
        // Visuals are loaded before the environment, so each student can be linked to its visual
        // by VisualName.
        manager.LoadAssets(Path.Combine(Game.DataPath, "Resources", "WebPlayerResources", "English", "models.xml"));
        var env = manager.LoadScenarioEnvironment(Path.Combine(Game.StreamingAssets, "Environments", "English", "Classroom.xml"));

        Assert.Equal("Classroom1", env.Classroom.Visual.Name);
        // Each student holds the very catalog instance named by its VisualName, not a copy.
        Assert.All(env.Classroom.Students, s => Assert.Same(manager.Visuals.StudentVisuals.Single(v => v.Name == s.VisualName), s.Visual));
        var mehmet = env.Classroom.Students.Single(s => s.Name == "Mehmet");
        // Mehmet's conscientiousness equals the Naughty preset's.
        Assert.Equal(OceanPersonality.GetPersonalityFrom(PersonalityType.Naughty).C, mehmet.Personality.C);

        var state = manager.LoadGameState(GameStatePath);
        var rewarded = state.Scenario.RewardingSettings.Actions.Select(a => a.GetType()).ToList();
        // Every student action type, plus TeacherFocus, must have a rewarding action in the
        // shipped scenario.
        Assert.All(StudentAction.Types.Concat(new[] { typeof(TeacherFocus) }), t => Assert.Contains(t, rewarded));
        Assert.Equal(new[] { typeof(TeacherIntroQuestion), typeof(TeacherMidBook), typeof(TeacherOutroQuiz) }, state.Scenario.LecturePlan.AvailableLessons);
        // With a predefined flow present, Flow is that same object.
        Assert.Same(state.Scenario.PredefinedFlow, state.Scenario.Flow);
        Assert.Equal(3, state.Scenario.Flow.LectureActions.Count);
    }

    [Fact]
    public void PlannedLessonWithoutRewardingActionIsNotAvailableAndNoPredefinedFlowLeavesTheFlowEmpty()
    {
        var xml = XDocument.Load(GameStatePath);
        var scenario = xml.Root.Element("Scenario");
        // Removing MidBook's rewarding action should take it out of AvailableLessons.
        scenario.Element("RewardingSettings").Element("Actions").Elements().Single(e => (string)e.Attribute("Name") == "TeacherMidBook").Remove();
        // Without a PredefinedFlow, the loader must still give a Flow, one with an empty action
        // list.
        scenario.Element("PredefinedFlow").Remove();

        var state = new ScenarioManager().LoadGameStateByStr(xml.ToString());

        Assert.Equal(new[] { typeof(TeacherIntroQuestion), typeof(TeacherOutroQuiz) }, state.Scenario.LecturePlan.AvailableLessons);
        Assert.Empty(state.Scenario.Flow.LectureActions);
    }

    [Fact]
    public void SavedLessonPlanLoadsBackWithItsActionsTriggersAndMission()
    {
        var manager = new ScenarioManager();
        var state = manager.LoadGameState(GameStatePath);

        // The plan is saved from the whole state but loaded back as a flow alone.
        var flow = ThroughFile(path => manager.SaveLessonPlan(state, path), manager.LoadLessonPlan);

        Assert.Equal(new[] { "Intro", "Mid", "Outro" }, flow.LectureActions.Select(t => t.Name));
        // Trigger times 0, 60 and 180 seconds come back in the order the actions were saved.
        Assert.Equal(new[] { 0f, 60f, 180f }, flow.LectureActions.Select(t => ((TimeTrigger)t.Triggers.Single()).Time));
        Assert.Equal(new[] { typeof(TeacherIntroQuestion), typeof(TeacherMidBook), typeof(TeacherOutroQuiz) }, flow.LectureActions.Select(t => t.Actions.Single().GetType()));
        Assert.Equal(120, flow.LectureActions[1].Actions[0].Duration);
        Assert.IsType<TeacherSayName>(flow.TriggersMissions.Single().Mission.RequiredActions.Single());
    }

    [Fact]
    public void ATutorialStepClonedToRunKeepsItsPanelAndHighlightedButton()
    {
        var step = new TeacherTutorial { PanelEnable = true, ButtonHighlightName = "Button_PlayPause" };

        var clone = (TeacherTutorial)step.Clone();

        Assert.True(clone.PanelEnable);
        Assert.Equal("Button_PlayPause", clone.ButtonHighlightName);
    }

    [Fact]
    public void AClonedLessonOrTutorialStepHasListsOfItsOwn()
    {
        var lesson = new TeacherIntroQuestion { ImageRequirements = new List<LectureImageRequirement>() };
        var toggle = new TutorialToggleButton { LectureButtons = new List<string> { "TeacherIntroQuestion" } };
        var panel = new TutorialTogglePanelButtons { PanelButtons = new List<string>() };

        ((TeacherLecture)lesson.Clone()).ImageRequirements.Add(new LectureImageRequirement());
        ((TutorialToggleButton)toggle.Clone()).LectureButtons.Clear();
        ((TutorialTogglePanelButtons)panel.Clone()).PanelButtons.Add("Button_Settings");

        // Each change went to a clone's list and the originals are unchanged, so Clone copies
        // these lists instead of sharing them.
        Assert.Empty(lesson.ImageRequirements);
        Assert.Single(toggle.LectureButtons);
        Assert.Empty(panel.PanelButtons);
    }

    [Fact]
    public void ASavedParamLoadsBackWithItsPreviousValueAndChange()
    {
        var param = new Param(StringId.Noise, ParamType.Negative) { Value = 30 };
        // Setting 30, then 50, makes 30 the previous value and the change upward. The round trip
        // must keep all three.
        param.Value = 50;
        var serializer = new XmlSerializer(typeof(Param));
        var text = new StringWriter();
        serializer.Serialize(text, param);

        var loaded = (Param)serializer.Deserialize(new StringReader(text.ToString()));

        Assert.Equal((50f, 30f, ParamStatusType.UpChange), (loaded.Value, loaded.PrevValue, loaded.Status));
    }

    [Fact]
    public void ShippedGalleryResourcesNameTheScenarioImagesAndSurviveSavingTheGameState()
    {
        var manager = new ScenarioManager();
        var state = manager.LoadGameState(GameStatePath);

        // The state is saved and reloaded before its gallery names are read, so the names must
        // survive serialization.
        var names = ThroughFile(path => manager.SaveGameState(state, path), manager.LoadGameState).Scenario.ResourcesHolder.Resources["ImageGalleryApp"].GetResourceNames().ToList();

        Assert.Equal(new[] { "fractions.png" }, names);
        // The named image file exists in the img folder next to gameState.xml.
        Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(GameStatePath), "img", names[0])));
    }

    // The app resources KarmaUtils.InitializeResources loads by name: audio clips, the apps' icons, and none for an app without files.
    [Theory]
    [InlineData("<Resource xsi:type=\"AudioSourceResource\"><Clips><string>bell.ogg</string><string>rain.ogg</string></Clips></Resource>", "bell.ogg,rain.ogg")]
    [InlineData("<Resource xsi:type=\"BoardOperatingSystemAppResources\"><Apps><AppItem Name=\"Gallery\" AppType=\"X\" Icon=\"gallery.png\" /></Apps></Resource>", "gallery.png")]
    [InlineData("<Resource xsi:type=\"FileBrowserAppResources\"><Folders><FolderItem Name=\"A\"><Images><ImageItem Name=\"B\" Image=\"b.png\" /><ImageItem Name=\"C\" Image=\"c.png\" /></Images></FolderItem></Folders></Resource>", "b.png,c.png")]
    [InlineData("<Resource xsi:type=\"DrawingAppResources\" />", "")]
    public void AppResourceListsTheFilesItNames(string resource, string expected)
    {
        var xml = XDocument.Load(GameStatePath);
        var value = xml.Descendants("value").Single();
        // XElement.Parse needs the xsi prefix declared, so the declaration is added alongside each
        // xsi:type. The resource then replaces the content of the file's only value element.
        value.ReplaceNodes(XElement.Parse(resource.Replace("xsi:type", "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type")));

        var state = new ScenarioManager().LoadGameStateByStr(xml.ToString());

        // The edited state holds exactly one resource. Its names are joined with commas, so a
        // resource with no files gives an empty string.
        Assert.Equal(expected, string.Join(",", state.Scenario.ResourcesHolder.Resources.Values.Single().GetResourceNames()));
    }
}
