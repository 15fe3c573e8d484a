/*
 * Tests the mobile level grid, the path from a tapped level to a loaded game scene, and the
 * desktop start button. Boot starts the game, registers the two prefabs built by AddPrefabs and
 * clears both InterLevelData game states. NewMenu then builds a MenuNavigator and the grid, and
 * waits until the grid's first button exists. Tests drive the UI by invoking onClick handlers
 * directly, then step frames through StandIn.Player or wait in real time. Outcomes are read from
 * the shared static InterLevelData, the navigator's current menu, the active scene and the
 * captured console log.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Plugins.Scripts;
using Assets.Scripts;
using Plugins.Scripts.UI.Mobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>
/// The level grid (ScenarioSelectionMobile, SetupMobileScenarioButton) and the start (ScenarioDetailsView).
/// The grid's button prefab and the scenario view prefab are editor assets: the test builds them as the prefabs hold them
/// and registers them under their KarmaResources paths.
/// </summary>
public class ScenarioSelectionTests
{
    // The prefabs the selection instantiates (PrefabType.SetupMobileScenarioButton and SetupScenarioView).
    private static void AddPrefabs()
    {
        // The template is built inactive so none of its scripts start while its fields are still
        // being filled.
        var button = new GameObject("ScenarioButtonMobile", typeof(RectTransform));
        button.SetActive(false);
        button.AddComponent<Animator>();
        // The clickable Button is on the "anim" child, not the root. Click finds it by that name.
        // The lock test reads it as child 0, so anim must stay the first child created.
        var anim = Child("anim", button, typeof(Button));
        Child("Loader", anim);
        Add<Text>("Title", anim);
        // The inspector references of SetupMobileScenarioButton are filled directly, as the prefab
        // would hold them.
        var setup = button.AddComponent<SetupMobileScenarioButton>();
        setup.LevelText = Add<Text>("Level", button);
        setup.ScenarioIcon = Add<Image>("Icon", button);
        setup.LockImage = Child("Lock", button);
        setup.ScorePanel = Child("Stars", button);
        // Registered under the path KarmaResources gives for this PrefabType, so the grid and
        // KarmaResources.Load both find this object.
        StandIn.Player.AddResource(KarmaResources.GetPath(PrefabType.SetupMobileScenarioButton), button);

        // Once a level is picked, the first test checks that the ScenarioView's Title text is not
        // empty.
        var view = new GameObject("ScenarioView", typeof(RectTransform));
        view.SetActive(false);
        var scenarioView = view.AddComponent<ScenarioView>();
        scenarioView.Title = Add<Text>("Title", view);
        scenarioView.StuffHolder = Child("Stuff", view).transform;
        StandIn.Player.AddResource(KarmaResources.GetPath(PrefabType.SetupScenarioView), view);
    }

    // The menu scene as it holds the grid (on the Scenarios page) and the details view (on the ReadyToPlay page).
    private static ScenarioSelectionMobile NewMenu(out MenuNavigator nav)
    {
        // The navigator opens on Scenarios, where the grid lives. The details view is placed on
        // the ReadyToPlay page, which the first test later proceeds to.
        nav = NewNavigator(MenuType.Scenarios, out var pages, out _);
        var details = Child("Details", pages[(int)MenuType.ReadyToPlay].gameObject);
        // _title is a non-public inspector field, so it is set through reflection.
        Set(details.AddComponent<ScenarioDetailsView>(), "_title", Add<Text>("Title", details));

        var go = new GameObject("ScenarioSelection");
        // The object stays inactive while its inspector fields are assigned. Activation at the end
        // of this method then starts the grid with every reference in place.
        go.SetActive(false);
        var grid = go.AddComponent<ScenarioSelectionMobile>();
        grid.LoadingScreen = Child("Loading");
        grid.ButtonPositions = Child("ButtonPositions");
        // Three empty child slots under ButtonPositions.
        for (int i = 0; i < 3; i++) Child("Slot" + i, grid.ButtonPositions);
        grid.MoreScenariosPanel = Child("MoreScenarios");
        // Starts hidden so the max-level test can see the grid turn it on.
        grid.MoreScenariosPanel.SetActive(false);
        grid.ContactButton = Add<Button>("Contact");
        go.SetActive(true);
        // The grid makes its buttons over frames. Up to 100 frames are stepped until button 0
        // exists, and the test fails otherwise.
        Assert.True(StandIn.Player.RunUntil(() => grid.GetButton(0) != null, 100), "the grid made no button");
        return grid;
    }

    /// <summary>
    /// Invokes the Button's onClick listeners directly, with no pointer or EventSystem event, so
    /// only the handlers run.
    /// </summary>
    private static void Click(SetupMobileScenarioButton button)
    {
        button.transform.Find("anim").GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Both game states are cleared after booting, so a state left by an earlier test cannot
    /// satisfy the null checks or the identity checks that follow a click.
    /// </summary>
    private static void Boot()
    {
        Game.Boot();
        AddPrefabs();
        InterLevelData.EditorGameState = null;
        InterLevelData.UnityGameState = null;
    }

    /// <summary>
    /// Runs twice, once with the scenario's image deleted before the start button is pressed. The
    /// game scene must load and report the resource either way.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PickingTheFirstLevelLoadsItsGameStateAndStartsTheGameScene(bool imageMissing)
    {
        Game.NewEngine();
        // The returned folder is the test's writable copy of the streaming assets; the image
        // deletion below works on it.
        var streaming = Game.CopyStreamingAssets();
        Boot();
        var grid = NewMenu(out var nav);
        var button = grid.GetButton(0);
        // Level 0 is open on a fresh engine with no saved progress.
        Assert.False(button.IsLockedLevel);

        Click(button);
        // Loading is awaited in real time, not in frames, because the state is loaded off the main
        // thread.
        Assert.True(Game.RunUntilInRealTime(() => nav.CurrentMenu == MenuType.Plan), "the menu never moved on");
        Assert.Equal("Kesirlere Giriş", InterLevelData.EditorGameState.Scenario.ReadableName);
        // The state the click put into InterLevelData is the same object the button holds.
        Assert.Same(button.GameState, InterLevelData.EditorGameState);
        Assert.Equal(InterLevelData.EditorGameState.Scenario.ClassroomState, InterLevelData.ScenarioEnvironment.Classroom.InitialState);
        Assert.NotEmpty(UnityEngine.Object.FindObjectOfType<ScenarioView>().Title.text);

        // Moves the navigator to the ReadyToPlay page, so the Next button that follows acts as the
        // start.
        MenuNavigator.Proceed(type: MenuType.ReadyToPlay);
        // The image is deleted only after the game state has loaded, so just the start step sees
        // it missing.
        if (imageMissing) File.Delete(Path.Combine(streaming, "Scenarios", "Turkish", "1", "img", "fractions.png"));
        nav.NextButton.onClick.Invoke();
        Assert.True(StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 500), "the game scene was never loaded");

        Assert.Equal("1", InterLevelData.UnityGameState.Scenario.Name);
        Assert.Equal("Level 1", InterLevelData.EditorGameState.Type);
        // The resource is still reported after the file is deleted from disk.
        Assert.True(InterLevelData.UnityGameState.HasResource("fractions.png"));
    }

    [Fact]
    public void TheDesktopStartButtonSaysWhenNoScenarioIsChosenAndStartsTheChosenOne()
    {
        // ChooseScenario starts a fresh engine, boots, and returns the Unity game state of
        // scenario 1.
        var state = ChooseScenario();
        // Inactive: its Awake wires the editor scene's buttons, which are not built here.
        var go = new GameObject("ScenarioDetails");
        go.SetActive(false);
        var details = go.AddComponent<ScenarioDetails>();
        // With no Unity state set, OnStartButton must only log, and no scene loads.
        InterLevelData.UnityGameState = null;
        // Five frames are stepped inside the capture so that anything logged on later frames is
        // also caught.
        var log = Captured(() =>
        {
            details.OnStartButton();
            StandIn.Player.Frames(5);
        });
        Assert.Contains("No scenario selected.", log);

        // The same start button now starts the state restored here.
        InterLevelData.UnityGameState = state;
        details.OnStartButton();

        Assert.True(StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 500), "the game scene was never loaded");
        Assert.Equal(state.Scenario.Name, InterLevelData.UnityGameState.Scenario.Name);
    }

    [Fact]
    public void LevelsPastTheNumberOfPassedLevelsAreLocked()
    {
        // The save file is written before Boot, so it is in place when progress is read.
        var persistent = Game.NewEngine();
        File.WriteAllText(Path.Combine(persistent, "Save", "UserProgress.json"), "{\"Infos\":[{\"Level\":1,\"Score\":60},{\"Level\":2,\"Score\":40}]}");
        Boot();
        // All three buttons share one info; only the index passed to Init differs.
        var info = new ScenarioInfo { ScenarioId = 1, Name = "Kesirler", Type = "Level 1", Level = 1 };
        var prefab = KarmaResources.Load<GameObject>(PrefabType.SetupMobileScenarioButton);

        var buttons = Enumerable.Range(0, 3).Select(i =>
        {
            var button = UnityEngine.Object.Instantiate(prefab).GetComponent<SetupMobileScenarioButton>();
            // With two saved entries (scores 60 and 40), indices 0 and 1 are open and index 2 is
            // locked. The lock follows the button index against the number of entries, not
            // info.Level.
            button.Init(info, "1", i);
            return button;
        }).ToArray();

        Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.IsLockedLevel));
        Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.LockImage.activeSelf));
        // The anim Button is interactable exactly when the level is not locked.
        Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.transform.GetChild(0).GetComponent<Button>().interactable));
        // Button 0 shows the first saved entry's score, 60, out of 100.
        Assert.EndsWith("60/100", buttons[0]._title.text);
    }

    [Fact]
    public void ALevelPastTheRemoteMaxLevelOpensTheUnlockPanelInstead()
    {
        Game.NewEngine();
        Boot();
        // A max_level of "0" puts even the first level past the remote limit.
        RemoteConfig.configList = new RemoteConfig.RemoteConfigList(new[] { new RemoteConfig.JsonObj { Key = "max_level", Value = "0" } });
        var grid = NewMenu(out var nav);

        Click(grid.GetButton(0));
        // Frames are stepped with no exit condition, because nothing is expected to change.
        StandIn.Player.Frames(100);

        Assert.True(grid.MoreScenariosPanel.activeSelf);
        Assert.Null(InterLevelData.EditorGameState);
        Assert.Equal(MenuType.Scenarios, nav.CurrentMenu);
    }

    [Fact]
    public void AMissingScenarioFileIsLoggedAndNothingStarts()
    {
        Game.NewEngine();
        var streaming = Game.CopyStreamingAssets();
        Boot();
        var grid = NewMenu(out var nav);
        // The folder is deleted after the grid is built, so the button exists but its file is gone
        // when it is clicked.
        Directory.Delete(Path.Combine(streaming, "Scenarios", "Turkish", "1"), true);
        var log = Captured(() =>
        {
            Click(grid.GetButton(0));
            StandIn.Player.Frames(100);
        });

        Assert.Contains("Couldn't find scenario file with id : 1", log);
        Assert.Null(InterLevelData.EditorGameState);
        Assert.Equal(MenuType.Scenarios, nav.CurrentMenu);
        // The scene stays on the menu scene.
        Assert.Equal(Game.MenuScene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AScenarioFileThatCannotBeReadDropsItsButtonAndHidesTheLoadingScreen()
    {
        Game.NewEngine();
        var streaming = Game.CopyStreamingAssets();
        Boot();
        var grid = NewMenu(out var nav);
        // The file still exists but is empty, so reading it fails instead of the lookup.
        File.WriteAllText(Path.Combine(streaming, "Scenarios", "Turkish", "1", "gameState.xml"), string.Empty);

        Click(grid.GetButton(0));

        // The file is parsed on a worker thread: the failed load is waited for in real time.
        Assert.True(Game.RunUntilInRealTime(() => grid.GetButton(0) == null), "the button of the unreadable level is still there");
        // After the failed load, the loading screen is hidden again.
        Assert.False(grid.LoadingScreen.activeSelf);
        Assert.Equal(MenuType.Scenarios, nav.CurrentMenu);
    }
}
