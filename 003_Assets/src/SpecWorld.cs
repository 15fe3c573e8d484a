/*
 * Builds and runs a spectator's copy of a networked classroom session. Init loads the scenario's
 * gameState.xml, builds UnityGameState and waits for resources. Create then attaches to the
 * classroom and the student avatars sent earlier through the SetClassroom and SetStudent RPCs,
 * builds the managers and publishes them on KarmaManagers. The result is acknowledged to the
 * master client. Once InputManager exists, Update ticks the managers, OnPhotonSerializeView reads
 * synced time and state, and the other RPCs relay lecture, pause, board image, interaction and
 * focus changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Avatars;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

public class SpecWorld : MonoBehaviour
{
    ClassroomObjectsManager _classroomObjectsManager;

    GameObject _classRoomGameObj;

    float _gameTime;

    bool _hasGameEnded;

    bool _hasTeacherPressedPlay;

    /// <summary>
    /// Zero means no classroom view id has arrived yet, and OnPhotonSerializeView reads nothing
    /// until it is set.
    /// </summary>
    int _recvdClassroomViewId;
    /// <summary>
    /// Null until SpecInitInteraction sets it to true. Its value at the moment Create runs is
    /// passed to the event and input managers.
    /// </summary>
    bool? _canInteract;

    /// <summary>
    /// Student data keyed by PhotonView id, filled by SetStudent and read by Create to match
    /// avatars. Add throws on a repeated id.
    /// </summary>
    readonly Dictionary<int, Student> _recvdStudents = new Dictionary<int, Student>();

    TeacherAvatar _teacherAvatar;

    SpecAvatar _specAvatar;

    public ApplicationConfig AppConfig { get; set; }

    public UnityGameState UnityGameState { get; set; }

    public int ScenarioId { get; set; }

    public IEventManager EventManager { get; set; }

    public IStudentManager StudentManager { get; set; }

    public IInterfaceManager InterfaceManager { get; set; }

    public IBoardManager BoardManager { get; set; }

    public IInputManager InputManager { get; set; }

    public IActionFactory ActionFactory { get; set; }

    public NetworkActionRegistrar NetworkActionRegistrar { get; set; }

    public IChatRelay ChatRelay { get; set; }

    /// <summary>
    /// Stores the config and starts loading. The rest of the work continues over later frames in
    /// the coroutines below.
    /// </summary>
    public void Init(string scnIdStr, int gameInfoId)
    {
        AppConfig = InterLevelData.AppConfig;
        StartCoroutine(FetchScenario(scnIdStr, gameInfoId));
    }

    IEnumerator FetchScenario(string scnIdStr, int gameInfoId)
    {
        string scenariosPath = InterLevelData.StreamingAssetsPath + "/Scenarios/";
        string customScenariosPath = scenariosPath + "Custom/";

        // Both base paths end in '/', so each directory path ends in "/" plus its name. Built-in
        // directories are listed before Custom ones, so Find prefers a built-in scenario when both
        // have the same name.
        List<string> scenarioDirs = new List<string>(Directory.GetDirectories(scenariosPath));

        if (Directory.Exists(customScenariosPath))
        {
            scenarioDirs.AddRange(Directory.GetDirectories(customScenariosPath));
        }

        // Matches the last path segment exactly against the id string; with no match the load is
        // reported to the master client as failed.
        string scnDir = scenarioDirs.Find(x => x.Split('/').Last() == scnIdStr);
        if (scnDir == null)
        {
            SendSpecAck(false);
            yield break;
        }

        string gsStr = File.ReadAllText(scnDir + "/gameState.xml");
        yield return OnFetchedScenario(gsStr, gameInfoId);
    }

    IEnumerator OnFetchedScenario(string scnStr, int gameInfoId)
    {
        // A null game state is reported to the master client as a failed load.
        var gs = InterLevelData.ScenarioManager.LoadGameStateByStr(scnStr);
        if (gs == null)
        {
            SendSpecAck(false);
            yield break;
        }

        UnityGameState = new UnityGameState
        {
            GameId = gameInfoId,

            MaxGameTime = gs.MaxGameTime,

            CurrentGameTime = gs.CurrentGameTime,

            Scenario = gs.Scenario,

            Teacher = gs.Teacher,

            Visuals = InterLevelData.ScenarioManager.Visuals
        };

        InterLevelData.UnityGameState = UnityGameState;

        yield return KarmaUtils.InitializeResources(UnityGameState);

        // Any exception from Create is logged and turned into a failed acknowledgement, so the
        // master client still gets an answer.
        try
        {
            Create();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            SendSpecAck(false);
            yield break;
        }

        // Reached only when Create succeeded.
        SendSpecAck(true);

        Debug.Log("UnityGameState ok, ready flag sent to masterclient");

        KarmaAnalytics.PostScenarioStartedData(UnityGameState.Scenario.Name, true);
    }

    void SendSpecAck(bool succ)
    {
        // Tells only the master client which player this is and whether loading succeeded.
        gameObject.GetPhotonView().RPC("OnSpecLoaded", PhotonTargets.MasterClient, PhotonNetwork.player, succ);
    }

    [RPC]
    void SetClassroom(int viewId)
    {
        // Create looks this id up with PhotonView.Find, so this RPC must arrive before Create
        // runs.
        _recvdClassroomViewId = viewId;
        Debug.Log("Recvd classroom viewId : " + viewId);
    }

    [RPC]
    void SetStudent(int viewId, Student student)
    {
        _recvdStudents.Add(viewId, student);
    }

    /// <summary>
    /// The classroom objects manager comes first because spawning, seating and bounds use it.
    /// InterfaceManager is built before the event and input managers, which take it as an argument.
    /// </summary>
    public void Create()
    {
        Debug.Log("creating scene on spectator");

        _classRoomGameObj = PhotonView.Find(_recvdClassroomViewId).gameObject;

        _classroomObjectsManager = KarmaManagers.ClassroomObjectsManager = new ClassroomObjectsManager(InterLevelData.ScenarioEnvironment.Classroom, _classRoomGameObj, UnityGameState.NpcAvatars);

        // -- spec avatar
        var specObj = KarmaNetwork.Instantiate(KarmaResources.GetPath(PrefabType.SpecAvatar));
        // The spectator appears 2.2 units above the teacher's start point, facing the same way,
        // and is confined to SpecBounds.
        specObj.transform.position = _classroomObjectsManager.TeacherStart.position + Vector3.up * 2.2f;
        specObj.transform.rotation = _classroomObjectsManager.TeacherStart.rotation;

        _specAvatar = specObj.GetComponent<SpecAvatar>();
        _specAvatar.MovementBounds = _classroomObjectsManager.SpecBounds;

        if (!UnityGameState.SpecAvatars.ContainsKey(0))
        {
            UnityGameState.SpecAvatars.Add(0, _specAvatar);
        }

        // This may be null if no TeacherAvatar is in the scene. It is stored and passed to
        // InterfaceManager.Update each frame.
        _teacherAvatar = FindObjectOfType<TeacherAvatar>();

        UnityGameState.TeacherAvatar = _teacherAvatar;

        // -- students
        var studentAvatars = FindObjectsOfType<StudentAvatar>().ToList();
        foreach (StudentAvatar studentAvatar in studentAvatars)
        {
            var studentObj = studentAvatar.gameObject;

            int photonViewId = studentObj.GetPhotonView().viewID;

            // An avatar whose view id never came through SetStudent is logged and skipped. It gets
            // no Init, no unfocus handler and no NpcAvatars entry.
            if (!_recvdStudents.ContainsKey(photonViewId))
            {
                Debug.LogError("viewId not cached : " + photonViewId);
                continue;
            }

            var student = _recvdStudents[photonViewId];
            // Avatars are identified by desk number, so NpcAvatars is keyed by desk; a student at
            // desk 7 becomes NpcAvatars[7].
            studentAvatar.AvatarId = student.DeskNumber;

            // Clears the spectator's zoom only when it targets this avatar's own transform.
            studentAvatar.OnStudentForceUnfocus += delegate(StudentAvatar avatar)
            {
                if (_specAvatar.ZoomTransform != avatar.transform)
                {
                    return;
                }
                _specAvatar.FocusZoomAt(null);
            };

            // Each desk number selects that seat's desk, chair, table top and sit and stand slots
            // from the classroom objects manager.
            studentAvatar.Init(new StudentAvatarParameters
            {
                Student = student,

                PersonalEnvironment = new PersonalEnvironment
                {
                    Desk = _classroomObjectsManager.GetDesk(student.DeskNumber),
                    Chair = _classroomObjectsManager.GetChair(student.DeskNumber),
                    TableTop = _classroomObjectsManager.GetTableTop(student.DeskNumber),
                    ChairSitSlot = _classroomObjectsManager.GetChairSitSlot(student.DeskNumber),
                    ChairStandSlot = _classroomObjectsManager.GetChairStandSlot(student.DeskNumber),
                    DeskSitPosSlot = _classroomObjectsManager.GetDeskSitPos(student.DeskNumber),
                    DeskStandPosSlot = _classroomObjectsManager.GetDeskStandPos(student.DeskNumber)
                }
            });

            // A second avatar with the same desk number is still initialized but is not
            // registered.
            if (UnityGameState.NpcAvatars.ContainsKey(studentAvatar.AvatarId))
            {
                Debug.Log("already in avatars : " + studentAvatar.AvatarId);
                continue;
            }

            UnityGameState.NpcAvatars.Add(studentAvatar.AvatarId, studentAvatar);
        }

        // Reads x.Student, which is only set by Init, so skipped avatars are left out.
        _classroomObjectsManager.RemoveUnusedSeats(studentAvatars.Where(x => x.Student != null).Select(x => x.Student.DeskNumber).ToArray());

        ActionFactory = KarmaManagers.ActionFactory = new global::Assets.Scripts.Managers.ActionFactory();

        InterfaceManager = KarmaManagers.InterfaceManager = new SpecInterfaceManager(UnityGameState.NpcAvatars, _specAvatar);

        ChatRelay = KarmaManagers.ChatRelay = gameObject.AddComponent<ChatRelay>();

        // _canInteract is a nullable value, so its current value is passed here. Later changes
        // reach these managers only through the CanInteract setters in SpecInitInteraction.
        EventManager = KarmaManagers.EventManager = new NetworkEventManager(InterfaceManager, ChatRelay, _canInteract);

        StudentManager = KarmaManagers.StudentManager = new global::Assets.Scripts.Managers.StudentManager();

        InputManager = KarmaManagers.InputManager = new SpecInputManager(StudentManager, InterfaceManager, _specAvatar, _canInteract);

        BoardManager = KarmaManagers.BoardManager = new global::Assets.Scripts.Managers.BoardManager();

        InterfaceManager.SetGameInfo(AppConfig, UnityGameState, ScenarioId);

        // Reports completion with a score of starCount * 20 (4 stars gives 80), then sends the
        // evaluation in a coroutine.
        InterfaceManager.SendEvalClicked += delegate(Dictionary<string, string> tupleList, int starCount)
        {
            KarmaAnalytics.PostScenarioCompletedData(UnityGameState.Scenario.Name,
                starCount, starCount * 20, true);
            StartCoroutine(SendEvalInfoCoroutine(tupleList, starCount));
        };

        InterfaceManager.SetGameInfo(AppConfig, UnityGameState, ScenarioId);

        // Quitting records an abort with the elapsed KarmaTime truncated to an int, leaves the
        // Photon room and loads the main menu.
        InterfaceManager.SetQuitGameAction(() =>
        {
            KarmaAnalytics.PostScenarioAbortedData(UnityGameState.Scenario.Name, (int) KarmaTime.Time, true);
            PhotonNetwork.LeaveRoom();
            KarmaNetwork.LoadLevel("MainMenuScene");
        });

        // ScenarioStartClicked may arrive before Create, while InterfaceManager is still null. In
        // that case the saved flag clears the wait panel here.
        if (_hasTeacherPressedPlay)
        {
            InterfaceManager.ClearWaitTeacherPanel();
        }

        NetworkActionRegistrar = gameObject.AddComponent<NetworkActionRegistrar>();

        ChatRelay.PlayerName = AppConfig.UserInfo.Name;
    }

    IEnumerator SendEvalInfoCoroutine(Dictionary<string, string> tupleList, int starCount)
    {
        // The star count goes to the master client in every case. The isolated and offline checks
        // below skip only the server upload.
        gameObject.GetPhotonView().RPC("ReceiveStarCount", PhotonTargets.MasterClient, PhotonNetwork.player.name, starCount);
            
        if (AppConfig.IsolatedEnvironment)
        {
            yield break;
        }

        // Do not send to server if it is a local scenario, or no-online mode
        if (UnityGameState.GameId == -1)
        {
            Debug.Log("Custom scenario opened: evaluation info will not be sent to server");
            yield break;
        }

        // Yielding the request waits until it completes, and an empty error string counts as
        // success.
        var www = ApiManager.SendEvalInfo(tupleList, AppConfig.UserInfo.Id, UnityGameState.GameId.ToString());
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Evaluation info sent to server successfully");
        }
        else
        {
            Debug.LogError(www.error);
        }
    }

    /// <summary>
    /// Uploads evaluation logs with the user and game ids unless running isolated, then logs the
    /// outcome.
    /// </summary>
    IEnumerator SendEvalLogInfoCoroutine(Dictionary<string, string> tupleList, int starCount)
    {
        if (AppConfig.IsolatedEnvironment)
        {
            yield break;
        }

        var www = ApiManager.SendEvalLogs(tupleList, AppConfig.UserInfo.Id, UnityGameState.GameId.ToString());
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Succ..");
        }
        else
        {
            Debug.LogError(www.error);
        }
    }

    void Update()
    {
        // Frames are skipped until Create has built the managers.
        if (InputManager == null)
        {
            return;
        }

        // After the lecture ends, input and student updates stop, while the interface and
        // classroom objects keep updating.
        if (!_hasGameEnded)
        {
            InputManager.Update();

            StudentManager.Update();
        }

        InterfaceManager.Update(_gameTime, _teacherAvatar);

        _classroomObjectsManager.Update();
    }

    [RPC]
    void OnLectureEnd(LectureResult result)
    {
        _hasGameEnded = true;
        EventManager.SetLectureEnd(result, null, UnityGameState.Scenario.ReadableName);
    }

    [RPC]
    void ScenarioStartClicked()
    {
        // Stored so that Create can clear the wait panel if this RPC arrives before the managers
        // exist.
        _hasTeacherPressedPlay = true;

        if (InterfaceManager != null)
        {
            InterfaceManager.ClearWaitTeacherPanel();
        }
    }

    [RPC]
    void OnSmartBoardTextureChange(byte[] texBytes)
    {
        if (_classroomObjectsManager != null)
        {
            // The 2x2 size is a placeholder that LoadImage replaces with the decoded image's size.
            // The RPC is ignored until the classroom objects manager exists.
            Texture2D smartBoardScreen = new Texture2D(2, 2);
            smartBoardScreen.LoadImage(texBytes);
            _classroomObjectsManager.SmartBoardScreen = smartBoardScreen;
        }
    }

    [RPC]
    void OnBlackBoardTextureChange(byte[] texBytes)
    {
        if (_classroomObjectsManager != null)
        {
            Texture2D blackBoardScreen = new Texture2D(2, 2);
            blackBoardScreen.LoadImage(texBytes);
            _classroomObjectsManager.BlackBoardScreen = blackBoardScreen;
        }
    }

    [RPC]
    void OnShowLecture(NetworkAction action)
    {
        InterfaceManager.ShowLecture(action.ExecutableAction);
    }

    [RPC]
    void SpecInitInteraction()
    {
        // Stored so that managers created later by Create start with interaction allowed. Managers
        // that already exist are updated directly.
        _canInteract = true;

        if (InputManager != null)
        {
            InputManager.CanInteract = true;
        }

        if (EventManager != null)
        {
            EventManager.CanInteract = true;
        }
    }

    [RPC]
    void OnClassParamsUpdated(int con, int enj, int kno)
    {
        if (_teacherAvatar == null)
        {
            return;
        }

        // Replaces the teacher's parameters with the three new averages. It is ignored when no
        // teacher avatar was found.
        _teacherAvatar.Teacher.TeacherParams = new TeacherParams
        {
            ConcentrationAvg = con,
            EnjoymentAvg = enj,
            KnowledgeAvg = kno
        };
    }

    [RPC]
    void OnGamePaused()
    {
        // Pausing always blocks input, and OnGameResumed restores it only if SpecInitInteraction
        // has granted interaction.
        InputManager.CanInteract = false;
        InterfaceManager.PauseGame();
    }

    [RPC]
    void OnGameResumed()
    {
        if (_canInteract != null && _canInteract.Value)
        {
            InputManager.CanInteract = true;
        }
        InterfaceManager.ResumeGame();
    }

    [RPC]
    void OnForceUnfocus(int viewId)
    {
        if (_specAvatar == null)
        {
            return;
        }

        var studAvatar = PhotonView.Find(viewId).GetComponent<StudentAvatar>();
        // Acts only when the spectator is zoomed on something under that student's root transform.
        // It then closes the student panel and clears the zoom.
        if (_specAvatar.ZoomTransform != null && _specAvatar.ZoomTransform.root == studAvatar.transform)
        {
            InterfaceManager.CloseWindow(PanelTypes.StudentManager);
            _specAvatar.FocusZoomAt(null);
        }
    }

    [RPC]
    void OnBlackScreenFlash(float duration)
    {
        InterfaceManager.CloseAllWindows(true);
        InterfaceManager.BlackScreenFlash(duration);
    }

    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        if (EventManager != null)
        {
            // Posts "[name] " plus the localized connected text to chat in blue. Nothing is posted
            // before Create builds EventManager.
            EventManager.OnChatReceived("[" + player.name + "] " + Localizer.Instance.GetString(StringId.PlayerSpecConnected),
                Color.blue, MessageType.Connection);
        }
    }

    /// <summary>
    /// On a master switch, this component's Update and every avatar in NpcAvatars are disabled. The
    /// connection-lost panel shows unless the lecture has already ended.
    /// </summary>
    public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        enabled = false;

        var avatars = UnityGameState.NpcAvatars.Values;
        foreach (var avatar in avatars)
        {
            avatar.enabled = false;
        }

        if (!_hasGameEnded)
        {
            InterfaceManager.ShowConnectionLost();
        }
    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        Debug.Log("player disconnected : " + player.name);
        Assets.Scripts.UI.Console.Log("player disconnected : " + player.name);

        if (EventManager != null)
        {
            EventManager.OnChatReceived("[" + player.name + "] " + Localizer.Instance.GetString(StringId.PlayerSpecDisconnected),
                Color.blue, MessageType.Connection);
        }
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        //Only run once classroom fully loaded.
        if (_recvdClassroomViewId != 0 && InterfaceManager != null && stream.isReading)
        {
            //Read sync objects.
            _gameTime = (float)stream.ReceiveNext();
            // Values are read in a fixed order that must match the writer: game time, a flag and
            // then classroom data, a flag and then interface data, then time, time scale, pause
            // state and scenario percentage.
            bool classObjectsManagerOK = (bool)stream.ReceiveNext();
            if (_classroomObjectsManager != null && classObjectsManagerOK)
              _classroomObjectsManager.Deserialize(stream);
            bool interfaceManagerOK = (bool)stream.ReceiveNext();
            if (InterfaceManager != null && interfaceManagerOK)
              InterfaceManager.Deserialize(stream);

            //Game time data sync.
            KarmaTime.Time = (float)stream.ReceiveNext();
            KarmaTime.TimeScale = (float)stream.ReceiveNext();
            KarmaTime.IsPaused = (bool)stream.ReceiveNext();
            KarmaTime.ScenarioPercentage = (float)stream.ReceiveNext();
        }
    }


}
