/*
 * Exercises the multiplayer menu, the chat relay, the Kinect zoom listener, SessionRecorder,
 * KarmaAnalytics and RemoteConfig, each test starting from a new engine made by Game.NewEngine. UI
 * tests wire every serialized reference by hand while the object is inactive, then activate it and
 * advance frames through StandIn.Player so updates and coroutines get to run. Static state that
 * outlives the engine reset is cleared by the tests themselves: SessionRecorder's private record
 * through reflection, and the static Kinect zoom event by unsubscribing in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Plugins.Scripts;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.Session;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>Multiplayer, Kinect, session records, analytics and remote config, on the stand-ins for the missing hosts.</summary>
public class MenuNetworkTests
{
    /// <summary>
    /// Creates the named child with the given components and puts a Text of its own under it, so
    /// every button, input field or status object the view is handed has a label beneath it.
    /// </summary>
    private static GameObject WithText(string name, GameObject parent, params Type[] components)
    {
        var go = Child(name, parent, components);
        Add<Text>(name + "Label", go);
        return go;
    }

    // ---- multiplayer ----

    [Fact]
    public void Multiplayer_FailedConnectionTurnsToRetrying()
    {
        Game.NewEngine();
        Game.Boot();
        var go = new GameObject("MultiplayerMenu");
        // The object is inactive while components are added, so Unity holds back Awake and
        // OnEnable until SetActive(true). By then every reference below is set.
        go.SetActive(false);
        var view = go.AddComponent<MultiplayerMenuView>();
        view.CreateGameButton = WithText("Create", go, typeof(Button));
        view.JoinGameButton = WithText("Join", go, typeof(Button));
        view.JoinButtonsMenu = Child("JoinMenu", go);
        view.JoinButtonsParent = Child("JoinParent", go);
        view.RefreshButton = WithText("Refresh", go, typeof(Button));
        view.BackButton = WithText("Back", go, typeof(Button));
        view.LogoutButton = WithText("Logout", go, typeof(Button));
        view.CreatingRoomText = WithText("Creating", go);
        var user = Add<LoggedInUserView>("User", go);
        user.NameText = Add<Text>("Name", user.gameObject);
        user.SurnameText = Add<Text>("Surname", user.gameObject);
        user.EmailText = Add<Text>("Email", user.gameObject);
        view.LoggedInUserView = user.gameObject;
        view.RoomNameView = Child("RoomName", go);
        view.RoomNameInputField = WithText("RoomInput", go, typeof(InputField));
        view.RoomNameOkButton = WithText("RoomOk", go, typeof(Button));
        view.RoomNameBackButton = WithText("RoomBack", go, typeof(Button));
        view.RoomButtonPressedLoading = Child("RoomLoading", go);
        view.LoginStatusText = Add<Text>("Status", go);
        // MultiplayerMenu is added only after the view is fully wired, because the activation on
        // the next line is what starts it.
        go.AddComponent<MultiplayerMenu>();
        go.SetActive(true);

        // Three frames after activation the menu still reports it is connecting, and the Create
        // button stays hidden until a connection exists.
        StandIn.Player.Frames(3);
        Assert.StartsWith(Localizer.Instance.GetString(StringId.KR_STR_CONNECTING), view.LoginStatusText.text);
        Assert.False(view.CreateGameButton.activeSelf);

        // The attempt has to fail without a network; RunUntil gives up after the limit of 1000 and
        // returns false, which fails the test with this message.
        Assert.True(StandIn.Player.RunUntil(() => view.BackButton.activeSelf, 1000), "never left the connecting state");
        StandIn.Player.Frame();
        // After the failure the status text switches to the retrying string, and Create is still
        // not offered.
        Assert.StartsWith(Localizer.Instance.GetString(StringId.KR_STR_RETRYING_CONNECTION), view.LoginStatusText.text);
        Assert.False(view.CreateGameButton.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Chat_LineGoesThroughTheRelayLocally(bool isSystemMessage)
    {
        Game.NewEngine();
        Game.Boot();
        var go = new GameObject("ChatRelay");
        // ChatRelay sits next to a PhotonView. With no connection in the test, SendChat still has
        // to reach OnChatReceived in the same process.
        go.AddComponent<PhotonView>();
        var relay = go.AddComponent<ChatRelay>();
        relay.PlayerName = "Ayse";
        string received = null;
        Color color = Color.white;
        // Only the text and colour are kept. A second delivery would overwrite the first.
        relay.OnChatReceived += (msg, col, type) => { received = msg; color = col; };

        relay.SendChat("merhaba", isSystemMessage, MessageType.Chat);

        // The expected line is "sender: text". A system message is signed with the localized
        // system name and coloured dark red (0.5, 0, 0), and a player's message is signed with
        // PlayerName in black.
        var sender = isSystemMessage ? Localizer.Instance.GetString(StringId.SystemChatName) : "Ayse";
        Assert.Equal(sender + ": merhaba", received);
        Assert.Equal(isSystemMessage ? new Color(0.5f, 0, 0) : Color.black, color);
    }

    // ---- Kinect ----

    [Fact]
    public void Kinect_ZoomGestureGivesDeltasForItsUserOnly()
    {
        Game.NewEngine();
        var listener = new GameObject("Zoom").AddComponent<KinectZoomGestureListener>();
        // Only calls whose second argument is 1 belong to this listener. The call with 0 must add
        // nothing.
        listener.userIndex = 1;
        var deltas = new System.Collections.Generic.List<float>();
        KinectZoomGestureListener.ZoomProgressHandler onZoom = d => deltas.Add(d);
        KinectZoomGestureListener.OnZoomProgress += onZoom;
        try
        {
            // The joint is left at its default value, since the test does not depend on it.
            var joint = default(KinectInterop.JointType);
            listener.GestureInProgress(7, 1, KinectGestures.Gestures.ZoomIn, 0.6f, joint, new Vector3(0, 0, 0.40f));
            listener.GestureInProgress(7, 1, KinectGestures.Gestures.ZoomIn, 0.7f, joint, new Vector3(0, 0, 0.45f));
            listener.GestureInProgress(7, 1, KinectGestures.Gestures.ZoomIn, 0.3f, joint, new Vector3(0, 0, 0.90f));
            listener.GestureInProgress(7, 0, KinectGestures.Gestures.ZoomIn, 0.8f, joint, new Vector3(0, 0, 0.90f));
            listener.GestureCompleted(7, 1, KinectGestures.Gestures.ZoomIn, joint, Vector3.zero);
            listener.GestureInProgress(7, 1, KinectGestures.Gestures.ZoomOut, 0.8f, joint, new Vector3(0, 0, 0.30f));

            // Of the six calls, exactly one delta reaches the handler, and it is 5 within three
            // decimals. The user-0 call, the ones after GestureCompleted and the low-progress call
            // add none.
            Assert.Single(deltas);
            Assert.Equal(5f, deltas[0], 3);
        }
        finally
        {
            // OnZoomProgress is static, so the handler is removed even if an assertion fails.
            // Otherwise it would keep filling this list in later tests.
            KinectZoomGestureListener.OnZoomProgress -= onZoom;
        }
    }

    // ---- session records ----

    [Fact]
    public void SessionRecorder_WritesTheSessionFile()
    {
        // NewEngine returns the persistent folder. The data folder is created under it and handed
        // to the player so the recorder writes inside the test's own folders.
        var persistent = Game.NewEngine();
        var dataPath = Path.Combine(persistent, "Data");
        Directory.CreateDirectory(dataPath);
        StandIn.Player.Configure(dataPath, Game.StreamingAssets, persistent);
        // The static record is cleared so entries from an earlier test do not end up in this
        // session's file.
        typeof(SessionRecorder).GetField("_record", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

        SessionRecorder.RecordExecutable("Scold", "Teacher", "Ali");
        SessionRecorder.RecordMission("Show image on board: fractions", "Success");
        SessionRecorder.RecordLectureFlow("Lecture added", "Lecture");
        SessionRecorder.RecordGameState("Game ended");
        SessionRecorder.StopRecord();

        // StopRecord wrote the session as XML to "sessionRecordTest" in the data folder, and each
        // of the four record kinds holds exactly one entry.
        var record = new XmlDataProvider().Load<SessionRecorder.Record>(Path.Combine(dataPath, "sessionRecordTest"));
        Assert.Equal("Ali", record.Executables.Single().Target);
        Assert.Equal("Success", record.Missions.Single().Status);
        Assert.Equal("Lecture", record.LectureFlows.Single().Name);
        Assert.Equal("Game ended", record.GameStates.Single().Action);

        // The next session's file holds only its own records.
        SessionRecorder.RecordExecutable("Praise", "Teacher", "Ayse");
        SessionRecorder.StopRecord();
        // Only "Ayse" is found, so stopping a record starts the next session empty rather than
        // appending to the old one.
        Assert.Equal("Ayse", new XmlDataProvider().Load<SessionRecorder.Record>(Path.Combine(dataPath, "sessionRecordTest")).Executables.Single().Target);
    }

    [Fact]
    public void SessionRecorder_RecordsAGameStateOnlyWhenTheSpeedChangesOrTheGameEnds()
    {
        Game.NewEngine();
        new GameObject("World").AddComponent<KarmaTime>();
        // The private record is cleared here too, so the list read back below holds only these
        // five calls.
        typeof(SessionRecorder).GetField("_record", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // Trace at speed 1: "Game ended" is kept, and the following speed-change call at the same
        // speed is dropped. After TimeScale becomes 2, the first speed change is kept and the
        // repeat is dropped, while "Game quit early" is kept at 2.
        SessionRecorder.RecordGameState("Game ended");
        SessionRecorder.RecordGameState("Game speed changed");
        KarmaTime.TimeScale = 2;
        SessionRecorder.RecordGameState("Game speed changed");
        SessionRecorder.RecordGameState("Game speed changed");
        SessionRecorder.RecordGameState("Game quit early");

        var record = (SessionRecorder.Record)typeof(SessionRecorder).GetField("_record", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.Equal(new[] { "Game ended@1", "Game speed changed@2", "Game quit early@2" }, record.GameStates.Select(g => g.Action + "@" + g.GameSpeed));
    }

    // ---- analytics ----

    [Fact]
    public void Analytics_ScenarioEventsAreSentWithTheirFields()
    {
        Game.NewEngine();
        var log = Captured(() =>
        {
            KarmaAnalytics.PostScenarioStartedData("1", false);
            KarmaAnalytics.PostScenarioAbortedData("2", 30, true);
            // The id "07" is sent as 7, so ids are parsed as numbers before they are logged.
            KarmaAnalytics.PostScenarioCompletedData("07", 3, 80, false);
        });

        Assert.Contains("Analytics event: ScenarioStarted (ScenarioId=1, IsSpectator=False)", log);
        Assert.Contains("Analytics event: ScenarioAborted (ScenarioId=2, TimePassed=30, IsSpectator=True)", log);
        Assert.Contains("Analytics event: ScenarioCompleted (ScenarioId=7, StarCount=3, Score=80, IsSpectator=False)", log);
    }

    [Fact]
    public void Analytics_ANonNumericScenarioIdIsNotSent()
    {
        Game.NewEngine();
        // Each of the three calls is checked on its own: every one must return InvalidData and log
        // no event.
        var results = new AnalyticsResult[3];
        var log = Captured(() =>
        {
            results[0] = KarmaAnalytics.PostScenarioStartedData("Tutorial", false);
            results[1] = KarmaAnalytics.PostScenarioAbortedData("Tutorial", 30, true);
            results[2] = KarmaAnalytics.PostScenarioCompletedData("Tutorial", 1, 10, true);
        });

        Assert.All(results, r => Assert.Equal(AnalyticsResult.InvalidData, r));
        Assert.DoesNotContain("Analytics event", log);
    }

    // ---- remote config ----

    [Fact]
    public void RemoteConfig_WithNoNetworkKeepsItsDefaults()
    {
        Game.NewEngine();
        RemoteConfig.Init();
        // Five frames give Init's request a chance to finish. Without a network, the defaults
        // checked below stay in place.
        StandIn.Player.Frames(5);

        // With no per-email entry, the general maximum level of 16 applies.
        Assert.Equal(16, RemoteConfig.configList.MaxLevelLookup(PlayerPrefs.GetString("Email")));
        Assert.StartsWith("https://", RemoteConfig.configList.Lookup("feedbacklink"));
        Assert.StartsWith("https://", RemoteConfig.configList.Lookup("unlocklink"));
        // An unknown key yields an empty string, not null or an exception.
        Assert.Equal(string.Empty, RemoteConfig.configList.Lookup("missing"));
    }

    [Theory]
    [InlineData("ayse@example", 3)]
    [InlineData("ali@example", 16)]
    public void RemoteConfig_MaxLevelForAnEmailOverridesTheGeneralOne(string email, int expected)
    {
        // "max_level:ayse@example" overrides "max_level" only for that exact email, so Ayse gets
        // 3. Any other email falls back to the general 16.
        var list = new RemoteConfig.RemoteConfigList(new[]
        {
            new RemoteConfig.JsonObj { Key = "max_level", Value = "16" },
            new RemoteConfig.JsonObj { Key = "max_level:ayse@example", Value = "3" }
        });

        Assert.Equal(expected, list.MaxLevelLookup(email));
    }
}
