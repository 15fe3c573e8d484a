/*
 * Builds each menu-side script on GameObjects, wires its fields as the scene would (through the
 * Scene helpers Add, Child, Set and Get), then presses its buttons or calls its entry point and
 * steps frames. The login tests write a local user file into the persistent Save folder and check
 * whether the user gets in (UserInfo set, menu scene loaded) or sees a localized message instead.
 * The menu, settings and sound tests drive MenuNavigator, and check volumes that must survive
 * recreating the AudioManager through PlayerPrefs. The overview and tutorial tests load scenario 1
 * or a tutorial on the worker thread, then check the text shown and the scene loaded. Most tests
 * begin with Game.NewEngine, which empties the persistent folder, so a user file from one test is
 * gone in the next.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>The menu-side jobs (login, menu, overview, tutorials, settings, multiplayer) as the scenes would join them.</summary>
public class MenuJobsTests
{
    // The folder the local API writes the user into.
    private static string SaveFolder => Path.Combine(Game.Persistent, "Save");

    /// <summary>
    /// Must run after Game.NewEngine, which recreates Save empty. Only EmailConfirmed and
    /// TrialDaysLeft vary, so WriteLocalUser(0, true) writes
    /// "EmailConfirmed":true,"TrialDaysLeft":0, and every test that lets the user in expects Id
    /// "42".
    /// </summary>
    private static void WriteLocalUser(int trialDaysLeft, bool emailConfirmed)
    {
        File.WriteAllText(Path.Combine(SaveFolder, "UserData.json"),
            "{\"Id\":\"42\",\"Name\":\"Ayse\",\"Surname\":\"Kaya\",\"Email\":\"ayse@example\",\"EmailConfirmed\":" +
            (emailConfirmed ? "true" : "false") + ",\"TrialDaysLeft\":" + trialDaysLeft + ",\"HasMultiplayerPermission\":false}");
    }

    // The login scene opened with no user signed in.
    private static void OpenLoginScene()
    {
        SceneManager.LoadScene("LoginScene");
        // One frame lets the scene load and its scripts start.
        StandIn.Player.Frame();
        // Cleared after that frame, so anything the boot or the scene load left there doesn't
        // count as a login. The Null and non-null asserts then reflect the login alone.
        InterLevelData.AppConfig.UserInfo = null;
    }

    // The login form filled in for Ayse Kaya, with the given first name.
    private static SilentLogin NewSilentLogin(string name)
    {
        var login = new GameObject("SilentLogin").AddComponent<SilentLogin>();
        login.UserMail = Add<Text>("Mail");
        login.UserName = Add<Text>("Name");
        login.UserSur = Add<Text>("Surname");
        login.ErrorText = Add<Text>("Error");
        login.LoadingScreen = Child("Loading");
        login.UserMail.text = "ayse@example";
        // The first name is a parameter so one test can pass a one-letter name that fails the
        // length check.
        login.UserName.text = name;
        login.UserSur.text = "Kaya";
        return login;
    }

    // ---- login ----

    [Fact]
    public void Login_ReadsTheLocalUserAndOpensTheMenu()
    {
        Game.NewEngine();
        Game.Boot();
        WriteLocalUser(14, true);
        OpenLoginScene();
        var login = NewSilentLogin("Ayse");

        login.FirstLogin();

        // The login must load the menu scene within 300 frames, taking the user's Id from the
        // local file and keeping the email in PlayerPrefs.
        Assert.True(StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == Game.MenuScene, 300));
        Assert.Equal("42", InterLevelData.AppConfig.UserInfo.Id);
        Assert.Equal("ayse@example", PlayerPrefs.GetString("Email"));
    }

    [Fact]
    public void Login_TellsAnUnconfirmedUserWhyAndHidesTheLoadingScreen()
    {
        Game.NewEngine();
        Game.Boot();
        WriteLocalUser(14, false);
        OpenLoginScene();
        var login = NewSilentLogin("Ayse");

        login.FirstLogin();
        StandIn.Player.Frames(20);

        // An unconfirmed email must be refused with the localized confirm-email message, leaving
        // the loading screen hidden and the login scene open.
        Assert.Equal(Localizer.Instance.GetString(StringId.LoginWithEmailConfirm), login.ErrorText.text);
        Assert.False(login.LoadingScreen.activeSelf);
        Assert.Null(InterLevelData.AppConfig.UserInfo);
        Assert.Equal("LoginScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Login_WithTooShortFieldsStopsBeforeAnyRequest()
    {
        Game.NewEngine();
        Game.Boot();
        var login = NewSilentLogin("A");
        // Hidden before the call, so the assert below shows that a short name never turns the
        // loading screen on.
        login.LoadingScreen.SetActive(false);

        login.FirstLogin();

        Assert.NotEmpty(login.ErrorText.text);
        Assert.False(login.LoadingScreen.activeSelf);
        // GetString with no default returns an empty string, so an empty Email means no login
        // stored the address.
        Assert.Equal(string.Empty, PlayerPrefs.GetString("Email"));
    }

    private static MobileLoginView NewMobileLoginView()
    {
        var go = new GameObject("Login");
        // Inactive while components and fields are added, so the view's scripts wake only once
        // every field is set.
        go.SetActive(false);
        var view = go.AddComponent<MobileLoginView>();
        Set(view, "_userNameField", Add<InputField>("User"));
        Set(view, "_passwordField", Add<InputField>("Password"));
        Set(view, "_loginButton", Add<Button>("LoginButton"));
        Set(view, "_rememberMeToggle", Add<Toggle>("Remember"));
        Set(view, "_forgotPasswordButton", Add<Button>("Forgot"));
        Set(view, "_blackScreen", Child("Black"));
        Set(view, "_warning", (RectTransform)Child("Warning").transform);
        Set(view, "_warningText", Add<Text>("WarningText"));
        go.SetActive(true);
        // After activation, one frame lets the view run its Start.
        StandIn.Player.Frame();
        return view;
    }

    [Theory]
    [InlineData(-1, true, StringId.DemoEndedLoginMsg)]
    [InlineData(14, false, StringId.LoginWithEmailConfirm)]
    public void Login_RefusesAnExpiredTrialOrAnUnconfirmedEmail(int trialDaysLeft, bool emailConfirmed, StringId message)
    {
        Game.NewEngine();
        Game.Boot();
        WriteLocalUser(trialDaysLeft, emailConfirmed);
        OpenLoginScene();
        var view = NewMobileLoginView();

        // Calls the external-login result handler directly, with a successful status and only an
        // email.
        view.DoExternalLogin(new ExternalLoginResult { Status = true, Info = new ExternalLoginInfo { Email = "ayse@example" } });
        StandIn.Player.Frames(20);

        var warningText = Get<Text>(view, "_warningText");
        Assert.Equal(Localizer.Instance.GetString(message), warningText.text);
        Assert.Null(InterLevelData.AppConfig.UserInfo);
        Assert.Equal("LoginScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Login_OnTheLastTrialDayWarnsAndLetsTheUserIn()
    {
        Game.NewEngine();
        Game.Boot();
        // Registers the information panel the popup below is built from.
        InformationPanelPrefab();
        WriteLocalUser(0, true);
        OpenLoginScene();
        var view = NewMobileLoginView();
        var button = Get<Button>(view, "_loginButton");

        view.DoExternalLogin(new ExternalLoginResult { Status = true, Info = new ExternalLoginInfo { Email = "ayse@example" } });

        Assert.True(StandIn.Player.RunUntil(() => InterLevelData.AppConfig.UserInfo != null, 100), "the user was not let in");
        Assert.True(button.interactable);
        var popup = KarmaUtils.PopupCanvas.GetComponentsInChildren<InformationPanel>().Last();
        // The popup must carry the demo-days-left message formatted with 1, even though the file
        // says 0 days left.
        Assert.Equal(Localizer.Instance.GetString(StringId.DemoModeLeftMessage, 1), Get<Text>(popup, "content").text);
        // After the warning, the login must still go on to the menu scene.
        Assert.True(StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == Game.MenuScene, 300));
        Assert.Equal("42", InterLevelData.AppConfig.UserInfo.Id);
    }

    [Fact]
    public void Login_RemembersTheEmailButNotThePassword()
    {
        Game.NewEngine();
        Game.Boot();
        PlayerPrefs.SetString("username", "ayse@example");
        // A stored password must never reach the form; only the username and the remember toggle
        // come back.
        PlayerPrefs.SetString("password", "kept by an earlier version");
        OpenLoginScene();

        var view = NewMobileLoginView();

        Assert.Equal("ayse@example", Get<InputField>(view, "_userNameField").text);
        Assert.Empty(Get<InputField>(view, "_passwordField").text);
        Assert.True(Get<Toggle>(view, "_rememberMeToggle").isOn);
    }

    [Fact]
    public void Login_WithPasswordAndNoServerShowsTheRequestError()
    {
        Game.NewEngine();
        Game.Boot();
        OpenLoginScene();
        var view = NewMobileLoginView();
        var button = Get<Button>(view, "_loginButton");

        // No user file is written and no server answers, so the request must fail.
        button.onClick.Invoke();
        StandIn.Player.Frames(5);

        var warningText = Get<Text>(view, "_warningText");
        Assert.False(string.IsNullOrEmpty(warningText.text));
        // After a failed request the button must be interactable again for another try.
        Assert.True(button.interactable);
        Assert.Null(InterLevelData.AppConfig.UserInfo);
    }

    // ---- menu ----

    [Fact]
    public void Menu_PagesMoveAsProceedSays()
    {
        Game.NewEngine();
        // NewNavigator starts on Intro and hands back the pages, indexed by their MenuType value.
        var nav = NewNavigator(MenuType.Intro, out var pages, out _);
        MenuType from = MenuType.None, to = MenuType.None;
        Action<MenuType, MenuType> onNavigate = (a, b) => { from = a; to = b; };
        // NavigationEvent is static, so the handler is removed in finally, or later tests would
        // still call into this closure.
        MenuNavigator.NavigationEvent += onNavigate;
        try
        {
            nav.NextButton.onClick.Invoke();
            // 60 frames let the page change finish before the pages' active states are read.
            StandIn.Player.Frames(60);
            Assert.Equal(MenuType.Players, nav.CurrentMenu);
            Assert.Equal((MenuType.Intro, MenuType.Players), (from, to));
            Assert.True(pages[(int)MenuType.Players].gameObject.activeSelf);
            Assert.False(pages[(int)MenuType.Intro].gameObject.activeSelf);

            nav.PrevButton.onClick.Invoke();
            StandIn.Player.Frames(60);
            Assert.Equal(MenuType.Intro, nav.CurrentMenu);

            // Proceed(false, Reports) jumps straight to Reports instead of the next page.
            MenuNavigator.Proceed(false, MenuType.Reports);
            StandIn.Player.Frames(60);
            Assert.Equal(MenuType.Reports, nav.CurrentMenu);
            Assert.True(pages[(int)MenuType.Reports].gameObject.activeSelf);
            Assert.False(pages[(int)MenuType.Intro].gameObject.activeSelf);

            // The last page has no Next: nothing moves.
            MenuNavigator.Proceed();
            // Checked with no frame stepped, since nothing should have started.
            Assert.Equal(MenuType.Reports, nav.CurrentMenu);
        }
        finally
        {
            MenuNavigator.NavigationEvent -= onNavigate;
        }
    }

    [Fact]
    public void Menu_CustomNextActionReplacesNavigationUntilTheNextMove()
    {
        Game.NewEngine();
        var nav = NewNavigator(MenuType.Intro, out _, out var loading);
        int runs = 0;

        // While a custom action is set, Next must run it once and must not change the menu.
        MenuNavigator.SetCustomNextAction(() => runs++);
        nav.NextButton.onClick.Invoke();
        Assert.Equal(1, runs);
        Assert.Equal(MenuType.Intro, nav.CurrentMenu);
        // The loading object shows and the navigator hides instead of moving.
        Assert.True(loading.activeSelf);
        Assert.False(nav.gameObject.activeSelf);

        nav.gameObject.SetActive(true);
        // Moving with Proceed drops the custom action, so the next press navigates again, from
        // Players on to Scenarios, and runs stays 1.
        MenuNavigator.Proceed(false, MenuType.Players);
        nav.NextButton.onClick.Invoke();
        Assert.Equal(1, runs);
        Assert.Equal(MenuType.Scenarios, nav.CurrentMenu);
    }

    private static (Button mute, Button soundOn) NewSoundButtons<T>(Func<GameObject, T> add, Action<T, Button, Button> wire) where T : Component
    {
        var go = new GameObject("Options");
        // Inactive while the buttons are wired, then activated, with one frame for the component's
        // Start to pick the button to show.
        go.SetActive(false);
        var c = add(go);
        var mute = Add<Button>("Mute");
        var on = Add<Button>("SoundOn");
        wire(c, mute, on);
        go.SetActive(true);
        StandIn.Player.Frame();
        return (mute, on);
    }

    [Fact]
    public void Menu_MuteOptionIsKeptInPlayerPrefs()
    {
        Game.NewEngine();
        new GameObject("Audio").AddComponent<AudioManager>();
        // The first menu must come up unmuted, its SoundOn button visible.
        var first = NewSoundButtons(g => g.AddComponent<MainMenuOptions>(), (o, m, s) => { o.MuteSoundButton = m; o.SoundOnButton = s; });
        Assert.True(first.soundOn.gameObject.activeSelf);

        first.soundOn.onClick.Invoke();
        // Clicking SoundOn mutes. The default of 1 means the 0 read back must have been written.
        Assert.Equal(0f, PlayerPrefs.GetFloat("MasterAudio", 1f));

        // A later menu (or the in-game sound controller) comes up muted.
        var second = NewSoundButtons(g => g.AddComponent<SoundController>(), (o, m, s) => { o.MuteSoundButton = m; o.SoundOnButton = s; });
        Assert.True(second.mute.gameObject.activeSelf);
        Assert.False(second.soundOn.gameObject.activeSelf);

        second.mute.onClick.Invoke();
        // Read with a default of 0, so any positive value was written by the unmute.
        Assert.True(PlayerPrefs.GetFloat("MasterAudio", 0f) > 0f);
        Assert.True(AudioManager.Instance.MasterAudioLevel > 0f);
    }

    // ---- settings and audio ----

    [Fact]
    public void Settings_VolumesAreKeptInPlayerPrefs()
    {
        Game.NewEngine();
        Game.Boot();
        var audio = new GameObject("Audio").AddComponent<AudioManager>();
        var go = new GameObject("Settings");
        go.SetActive(false);
        var settings = go.AddComponent<SettingsView>();
        settings.MasterAudioSlider = Add<Slider>("Master");
        settings.LessonMethodsAudioSlider = Add<Slider>("Lesson");
        settings.TextSettingsLabel = Add<Text>("Label");
        go.SetActive(true);

        settings.MasterAudioSlider.value = 0.25f;
        settings.LessonMethodsAudioSlider.value = 0.5f;
        // The lesson level is the master level times its own: 0.25 × 0.5 = 0.125.
        Assert.Equal(0.125f, AudioManager.Instance.GetAudioLevel(AudioManager.AUDIO_LESSON_METHOD));
        UnityEngine.Object.Destroy(audio.gameObject);
        // The frame lets the destroy take effect before a new AudioManager is made.
        StandIn.Player.Frame();

        new GameObject("Audio").AddComponent<AudioManager>();
        // The new AudioManager must read both slider values back from PlayerPrefs; the lesson
        // level is checked raw, before the master scaling.
        Assert.Equal(0.25f, AudioManager.Instance.MasterAudioLevel);
        Assert.Equal(0.5f, AudioManager.Instance.GetAudioLevelRaw(AudioManager.AUDIO_LESSON_METHOD));
    }

    // ---- overview ----

    // The game booted and scenario 1 loaded as the menu loads it, chosen as the editor's and the Unity game state.
    private static GameState ChooseScenario1()
    {
        Game.NewEngine();
        Game.Boot();
        GameState loaded = null;
        // Builds the path to scenario 1 for the current language.
        var path = InterLevelData.StreamingAssetsPath + "/Scenarios/" + Localizer.Instance.CurrentLanguage + "/1/gameState.xml";
        CoroutineStarter.StartCoroutine(KarmaUtils.LoadScenarioAsync(path, (gs, cancelled) => loaded = gs));
        // The scenario is parsed on a worker thread, so the wait is in real time and not in
        // frames.
        Assert.True(Game.RunUntilInRealTime(() => loaded != null), "scenario 1 was not loaded");
        InterLevelData.EditorGameState = loaded;
        // The parsed state becomes the editor game state, and its converted form the Unity game
        // state that the views read.
        InterLevelData.UnityGameState = KarmaUtils.GetUnityGameState(loaded, -1, false);
        return loaded;
    }

    // An overview section on its collapsable holder.
    private static T Section<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        // Every section view sits on an object that also has a CollapsableContentHolder, added
        // before the view.
        go.AddComponent<CollapsableContentHolder>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void Overview_ShowsTheChosenScenarioAndItsStudents()
    {
        var gameState = ChooseScenario1();

        var summary = Section<SummaryView>("Summary");
        Set(summary, "_content", Add<Text>("SummaryText"));
        summary.Refresh();
        var summaryText = Get<Text>(summary, "_content").text;
        // The summary must start with the scenario's readable name in bold, then a line break.
        Assert.StartsWith("<b>" + InterLevelData.UnityGameState.Scenario.ReadableName + "</b>\n", summaryText);

        var plan = Section<PlanView>("Plan");
        Set(plan, "_content", Add<Text>("PlanText"));
        plan.Refresh();
        var planText = Get<Text>(plan, "_content").text;
        var groups = InterLevelData.UnityGameState.Scenario.Flow.LectureActions;
        // The plan must have one non-blank line per lecture-action group.
        Assert.Equal(groups.Count, planText.Split('\n').Count(l => l.Trim().Length > 0));
        // The first plan line is "1- " followed by the trimmed localized name of the first group's
        // first action.
        Assert.StartsWith("1- " + Localizer.Instance.GetString(groups[0].Actions[0].StringId).Trim(), planText);

        var layout = Section<StudentsAndLayoutView>("Students");
        var parent = Child("StudentsParent");
        var template = Add<StudentEntry>("StudentEntry", parent);
        Set(template, "_image", Add<Image>("Icon", template.gameObject));
        Set(template, "_text", Add<Text>("Name", template.gameObject));
        var stats = Child("Stats", template.gameObject);
        Set(template, "_statsParent", stats.transform);
        var stat = Add<StatEntry>("Stat", stats);
        Set(stat, "_fill", Add<Image>("Fill", stat.gameObject));
        Set(stat, "_text", Add<Text>("StatName", stat.gameObject));
        Set(template, "_statPrefab", stat);
        // The template is inactive, so GetComponentsInChildren below, without includeInactive,
        // counts only the entries Refresh makes.
        template.gameObject.SetActive(false);
        Set(layout, "_studentsParent", parent.transform);
        Set(layout, "_layoutImage", Add<Image>("LayoutImage"));
        Set(layout, "_layoutText", Add<Text>("LayoutText"));
        Set(layout, "_studentEntryPrefab", template);
        summary.gameObject.SetActive(false);
        plan.gameObject.SetActive(false);
        layout.gameObject.SetActive(false);
        layout.Refresh();
        // Refresh runs twice, and the count below must still equal the number of students, so a
        // second refresh doesn't add a second set of entries.
        layout.Refresh();
        StandIn.Player.Frame();

        var students = InterLevelData.ScenarioEnvironment.Classroom.Students;
        var entries = parent.GetComponentsInChildren<StudentEntry>();
        Assert.Equal(students.Count, entries.Length);
        Assert.Equal(students[0].FullName, entries[0].GetComponentsInChildren<Text>()[0].text);
        // Each student entry must show five stat rows.
        Assert.Equal(5, entries[0].GetComponentsInChildren<StatEntry>().Length);
    }

    [Fact]
    public void Overview_NextStartsTheChosenScenario()
    {
        var gameState = ChooseScenario1();
        var nav = NewNavigator(MenuType.Plan, out _, out var loading);
        var details = new GameObject("Details");
        details.SetActive(false);
        var view = details.AddComponent<ScenarioDetailsView>();
        var title = Add<Text>("Title");
        Set(view, "_title", title);
        details.SetActive(true);
        // The details title must end with the chosen scenario's readable name.
        Assert.EndsWith(gameState.Scenario.ReadableName, title.text);

        nav.NextButton.onClick.Invoke();

        // Next on the Plan page must show the loading object at once, then load GameScene within
        // 500 frames on the scenario that was chosen.
        Assert.True(loading.activeSelf);
        Assert.True(StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 500), "the game scene was never loaded");
        Assert.Equal(gameState.Scenario.Name, InterLevelData.UnityGameState.Scenario.Name);
    }

    // ---- tutorials ----

    [Fact]
    public void Tutorial_ScenarioStartsOnTheTutorialEnvironment()
    {
        Game.NewEngine();
        Game.Boot();
        // A non-tutorial environment is chosen first, so a switch to the tutorial environment can
        // be seen.
        InterLevelData.ScenarioEnvironment = KarmaUtils.CachedEnvironments.First(e => e.School.Name != "Tutorial");
        var go = new GameObject("TutorialHolder");
        go.SetActive(false);
        var holder = go.AddComponent<TutorialHolderScenario>();
        Set(holder, "scenario", "1");
        Set(holder, "loadingBar", Child("LoadingBar"));
        var startButton = Add<Button>("Start", go);
        startButton.gameObject.AddComponent<TutorialHolderStartButton>();
        go.SetActive(true);
        // Waits in real time until the holder's gameState field is filled by the worker-thread
        // load of scenario "1".
        Assert.True(Game.RunUntilInRealTime(() => Get<object>(holder, "gameState") != null));

        startButton.onClick.Invoke();

        // Starting must switch to the Tutorial environment, with InitialState 0, before GameScene
        // loads.
        Assert.Equal("Tutorial", InterLevelData.ScenarioEnvironment.School.Name);
        Assert.Equal(0, InterLevelData.ScenarioEnvironment.Classroom.InitialState);
        Assert.True(StandIn.Player.RunUntil(() => SceneManager.GetActiveScene().name == "GameScene", 500), "the game scene was never loaded");
    }

    [Fact]
    public void Tutorial_DoesNothingUntilItsScenarioHasLoaded()
    {
        Game.NewEngine();
        Game.Boot();
        var classroom = KarmaUtils.CachedEnvironments.First(e => e.School.Name != "Tutorial");
        InterLevelData.ScenarioEnvironment = classroom;
        var nav = NewNavigator(MenuType.MainMenu2, out _, out _);
        var go = new GameObject("TutorialHolder");
        go.SetActive(false);
        var holder = go.AddComponent<TutorialHolderScenario>();
        Set(holder, "scenario", "missing");
        var loadingBar = Child("LoadingBar");
        Set(holder, "loadingBar", loadingBar);
        go.SetActive(true);
        var log = new StringWriter();
        var old = System.Console.Out;
        // Console output is captured in a synchronized writer, since the not-found message may
        // come from the thread that parses scenarios. The old writer is restored in finally.
        System.Console.SetOut(TextWriter.Synchronized(log));
        try { Game.RunUntilInRealTime(() => log.ToString().Contains("Tutorial scenario could not be found")); }
        finally { System.Console.SetOut(old); }
        Assert.Contains("Tutorial scenario could not be found: missing", log.ToString());

        // Starting after the load has failed must change nothing: no environment switch and no
        // scene load.
        holder.StartTutorial();
        StandIn.Player.Frames(50);

        Assert.True(loadingBar.activeSelf);
        // The menu's loader panel must stay hidden, so the menu is not left blocked.
        Assert.False(Get<GameObject>(nav, "_loaderPanel").activeSelf, "the menu's loader still blocks it");
        Assert.Same(classroom, InterLevelData.ScenarioEnvironment);
        Assert.Equal(Game.MenuScene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Tutorial_UserInterfaceShowsItsFirstStepUntilSkipLandsOnReadyToPlay()
    {
        Game.NewEngine();
        Game.Boot();
        TutorialPrefabs();
        var nav = NewNavigator(MenuType.MainMenu2, out _, out _);
        var go = new GameObject("TutorialHolder");
        go.SetActive(false);
        var holder = go.AddComponent<TutorialHolderCustom>();
        Set(holder, "tutorialType", nameof(MobileUserInterfaceTutorial));
        Set(holder, "loadingBar", Child("LoadingBar"));
        var startButton = Add<Button>("Start", go);
        startButton.gameObject.AddComponent<TutorialHolderStartButton>();
        go.SetActive(true);

        startButton.onClick.Invoke();
        var canvas = GameObject.Find("TutorialCanvas");
        // The first step's InformationPanel must appear under TutorialCanvas within 10 frames.
        Assert.True(StandIn.Player.RunUntil(() => canvas.GetComponentInChildren<InformationPanel>() != null, 10), "the first step was not shown");
        var skip = canvas.GetComponentsInChildren<Button>().First(b => b.name.StartsWith("SkipTutorialButton"));
        Assert.True(skip.enabled);
        // While the tutorial runs, only its skip button stays enabled; the navigator's buttons and
        // the start button are disabled.
        Assert.False(nav.NextButton.enabled || nav.PrevButton.enabled || startButton.enabled);

        skip.onClick.Invoke();
        // 60 frames let the skip finish and the menu move to ReadyToPlay.
        StandIn.Player.Frames(60);

        Assert.Equal(MenuType.ReadyToPlay, nav.CurrentMenu);
        // Compared with == rather than Assert.Null, because UnityEngine.Object's == reports a
        // destroyed object as null.
        Assert.True(canvas == null, "the tutorial canvas is still there");
        Assert.True(nav.NextButton.enabled && nav.PrevButton.enabled && startButton.enabled);
        Assert.Null(InterLevelData.ActiveTutorial);
    }
}
