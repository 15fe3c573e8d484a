using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static MenuJobsTests;

/// <summary>
/// J4/J7: the level grid (ScenarioSelectionMobile, SetupMobileScenarioButton) and the start (ScenarioDetailsView).
/// The grid's button prefab and scenario view prefab are editor assets: the test builds the button as the prefab holds it
/// and starts the grid's click coroutine itself.
/// </summary>
public class ScenarioSelectionTests
{
    // Frames enough for LoadScenarioAsync's background parse (frames here take no real time).
    private const int Parse = 100000;

    // The button prefab's parts that SetupMobileScenarioButton.Init reads.
    private static SetupMobileScenarioButton NewButton(ScenarioInfo info, int index)
    {
        var root = Child("ScenarioButtonMobile", null, typeof(Animator));
        var anim = Child("anim", root, typeof(Button));
        Child("Loader", anim);
        Add<Text>("Title", anim);
        var button = root.AddComponent<SetupMobileScenarioButton>();
        button.LevelText = Add<Text>("Level", root);
        button.ScenarioIcon = Add<Image>("Icon", root);
        button.LockImage = Child("Lock", root);
        button.ScorePanel = Child("Stars", root);
        button.Init(info, info.ScenarioId.ToString(), index);
        return button;
    }

    private static ScenarioSelectionMobile NewGrid()
    {
        var go = new GameObject("ScenarioSelection");
        go.SetActive(false);
        var grid = go.AddComponent<ScenarioSelectionMobile>();
        grid.LoadingScreen = Child("Loading");
        grid.ButtonPositions = Child("ButtonPositions");
        grid.MoreScenariosPanel = Child("MoreScenarios");
        grid.ContactButton = Add<Button>("Contact");
        go.SetActive(true);
        return grid;
    }

    // What a click on an open level starts (ScenarioSelectionMobile.OnScenarioLoaded).
    private static void Click(ScenarioSelectionMobile grid, SetupMobileScenarioButton button, string gameStatePath, ScenarioInfo info)
    {
        var clicked = typeof(ScenarioSelectionMobile).GetMethod("OnScenarioButtonClicked", BindingFlags.Instance | BindingFlags.NonPublic);
        grid.StartCoroutine((IEnumerator)clicked.Invoke(grid, new object[] { button, gameStatePath, string.Empty, info, false }));
    }

    private static ScenarioInfos LoadList()
    {
        ScenarioInfos infos = null;
        CoroutineStarter.StartCoroutine(KarmaUtils.LoadScenarioList(InterLevelData.FinishedScenarioName, "Level 1", x => infos = x));
        Assert.True(StandIn.Player.RunUntil(() => infos != null, 100));
        return infos;
    }

    [Fact]
    public void PickingTheFirstLevelLoadsItsGameStateAndStartsTheGameScene()
    {
        Game.NewEngine();
        Game.Boot();
        var info = LoadList().ScenarioInfoList.Single();
        var button = NewButton(info, 0);
        Assert.False(button.IsLockedLevel);

        Click(NewGrid(), button, Path.Combine(Game.StreamingAssets, "Scenarios", "Turkish", "1") + "/gameState.xml", info);
        Assert.True(StandIn.Player.RunUntil(() => InterLevelData.UnityGameState != null, Parse), "the scenario was never chosen");
        Assert.Equal("Kesirlere Giriş", InterLevelData.EditorGameState.Scenario.ReadableName);
        Assert.Same(button.GameState, InterLevelData.EditorGameState);
        Assert.Equal(InterLevelData.EditorGameState.Scenario.ClassroomState, InterLevelData.ScenarioEnvironment.Classroom.InitialState);

        var nav = NewNavigator(MenuType.ReadyToPlay, out _, out _);
        var details = new GameObject("Details");
        details.SetActive(false);
        Set(details.AddComponent<ScenarioDetailsView>(), "_title", Add<Text>("Title"));
        details.SetActive(true);
        nav.NextButton.onClick.Invoke();

        Assert.True(StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 500), "the game scene was never loaded");
        Assert.Equal("1", InterLevelData.UnityGameState.Scenario.Name);
        Assert.Equal("Level 1", InterLevelData.EditorGameState.Type);
        Assert.True(InterLevelData.UnityGameState.HasResource("fractions.png"));
    }

    [Fact]
    public void LevelsPastTheNumberOfPassedLevelsAreLocked()
    {
        var persistent = Game.NewEngine();
        File.WriteAllText(Path.Combine(persistent, "Save", "UserProgress.json"), "{\"Infos\":[{\"Level\":1,\"Score\":60},{\"Level\":2,\"Score\":40}]}");
        Game.Boot();
        var info = LoadList().ScenarioInfoList.Single();

        var buttons = Enumerable.Range(0, 3).Select(i => NewButton(info, i)).ToArray();

        Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.IsLockedLevel));
        Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.LockImage.activeSelf));
        Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.transform.GetChild(0).GetComponent<Button>().interactable));
        Assert.EndsWith("60/100", buttons[0]._title.text);
    }

    [Fact]
    public void AMissingScenarioFileIsLoggedAndNothingStarts()
    {
        Game.NewEngine();
        Game.Boot();
        InterLevelData.EditorGameState = null;
        InterLevelData.UnityGameState = null;
        var info = new ScenarioInfo { ScenarioId = 99, Name = "Yok", Type = "Level 1", Level = 1 };
        var button = NewButton(info, 0);
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            Click(NewGrid(), button, Path.Combine(Game.StreamingAssets, "Scenarios", "Turkish", "99") + "/gameState.xml", info);
            Assert.True(StandIn.Player.RunUntil(() => button == null, Parse), "the button was never removed");
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains("GameState couldn't be parsed : 99", log.ToString());
        Assert.Null(InterLevelData.EditorGameState);
        Assert.Equal(Game.MenuScene, SceneManager.GetActiveScene().name);
    }
}
