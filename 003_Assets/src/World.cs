/*
 * Runs one classroom scenario session. Init builds the scene from InterLevelData (classroom
 * prefab, teacher avatar, a student avatar per seated desk), creates the managers, publishes them
 * through KarmaManagers and subscribes this component's handlers to their events. Update adds to
 * GameTime every frame; once OnScenarioStartClicked has started the lecture, Update drives the
 * managers each frame, and when GameTime passes MaxGameTime it rings the bell and schedules
 * OnLectureEnd. When connected, state changes are mirrored to other players through PhotonView
 * RPCs, and OnPhotonSerializeView streams time, classroom and interface state. Init must run
 * before Start, Update and the handlers, because they all use the objects it creates.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Avatars;
using Assets.Scripts.Managers;
using Firebase.Analytics;
using System.Collections;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Plugins.Scripts.UI.Mobile;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Assets.Scripts.Session;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.IO;
using ScenarioManagerLibrary.LectureFlowNamespace;

/// <summary>
/// KarmaNetwork game instance.
/// </summary>
public class World : Photon.PunBehaviour
{
    /// <summary>
    /// Copied from InterLevelData in Init. It supplies the player name, the video-log switch and
    /// the save paths.
    /// </summary>
    private ApplicationConfig _appConfig;

    /// <summary>
    /// Backing field for IsSpecsReady.
    /// </summary>
    private bool _isSpecsReady;

    /// <summary>
    /// Set at the start of Init, before CreateScene, because CreateScene already sends RPCs through
    /// it.
    /// </summary>
    protected PhotonView PhotonView;
    /// <summary>
    /// Created in CreateScene rather than in the manager block of Init. Its ActionFactory,
    /// EventManager and BoardManager are assigned after those managers exist.
    /// </summary>
    protected ClassroomObjectsManager ClassroomObjectsManager;
    protected IActionFactory ActionFactory;
    protected IEventManager EventManager;
    protected IAiManager AiManager;
    protected IStudentManager StudentManager;
    protected IInterfaceManager InterfaceManager;
    protected ITabletManager TabletManager;
    protected IBoardManager BoardManager;
    protected IInputManager InputManager;
    protected IChatRelay ChatRelay;
    protected NetworkActionRegistrar NetworkActionRegistrar;
    protected ISnapshotManager SnapshotManager;
    protected AudioManager AudioManager;
    protected IVideoLogManager VideoLogManager;
    /// <summary>
    /// Taken from InterLevelData in Init. CreateScene then adds the teacher avatar and fills
    /// NpcAvatars.
    /// </summary>
    public UnityGameState UnityGameState { get; protected set; }
    /// <summary>
    /// Gate for starting the lecture: OnScenarioStartClicked returns early until this is true. The
    /// setter calls InterfaceManager when given true, so that manager must already exist, which
    /// Init ensures.
    /// </summary>
    public bool IsSpecsReady
    {
        get { return _isSpecsReady; }
        set
        {
            _isSpecsReady = value;
            if (value)
                InterfaceManager.DisableWaitSpecsPanel();
        }
    }

    /// <summary>
    /// Set only by OnScenarioStartClicked and never cleared here. It stops the Space key from
    /// starting the lecture twice and enables the per-frame manager updates.
    /// </summary>
    public bool IsLectureStarted { get; private set; }

    public int ScenarioId { get; set; }

    /// <summary>
    /// Set either in Update when time runs out or in OnLectureEnd. It stops the Update loop and the
    /// AI FixedUpdate.
    /// </summary>
    public bool IsLectureDone { get; protected set; }

    public string Feedbacklink { get; private set; }

    /// <summary>
    /// The GameTime variable indicates the time spent since scenario started. 
    /// Aside from special cases it is more reliable than calculating the time via KarmaTime.Time as the
    /// source of KarmaTime.Time can vary (events, interface, rolling back time etc).
    /// </summary>
    protected float GameTime;

    /// <summary>
    /// This function is called by Spectator when player has specInited.
    /// </summary>
    [UnityEngine.RPC]
    public void SpecInitPoke(string scnIdStr, int gameInfoId)
    {
        Debug.Log("Initing spec with gameId : " + gameInfoId);
        // Hands this GameObject over to a SpecWorld component: it initialises it, makes the
        // PhotonView observe it (the Contains check avoids a duplicate entry), publishes it as
        // KarmaManagers.World and removes this World component. The GameObject itself stays.
        var specWorld = GetComponent<SpecWorld>();
        specWorld.Init(scnIdStr, gameInfoId);
        var photonView = gameObject.GetPhotonView();
        if (!photonView.ObservedComponents.Contains(specWorld))
            photonView.ObservedComponents.Add(specWorld);
        KarmaManagers.World = specWorld;
        Destroy(this);
    }

    public virtual void Init()
    {
        // Order matters below: CreateScene needs PhotonView and UnityGameState, and the managers
        // need the teacher avatar that CreateScene creates.
        PhotonView = gameObject.GetPhotonView();
        _appConfig = InterLevelData.AppConfig;

        UnityGameState = InterLevelData.UnityGameState;
      
        Debug.Log("Player initiated game : " + _appConfig.UserInfo.Name);
        // Game length comes from the scenario state so KarmaTime can report progress against it.
        KarmaTime.ScenarioLength = UnityGameState.MaxGameTime;
        UnityGameState.AmbientAvatar = gameObject.AddComponent<AmbientAvatar>();
        // Runs before the managers are built because the InputManager constructor reads
        // UnityGameState.TeacherAvatar, which CreateScene assigns.
        CreateScene();
        
        // Create singletons
     
        ActionFactory = KarmaManagers.ActionFactory = new ActionFactory();

        // Created before the event wiring and before IsSpecsReady can be set, since both use it.
        InterfaceManager = KarmaManagers.InterfaceManager = new InterfaceManager();

        AudioManager = AudioManager.Instance;

        // ChatRelay is a component on this GameObject, not a plain object like the other managers.
        ChatRelay = KarmaManagers.ChatRelay = gameObject.AddComponent<Assets.Scripts.Managers.ChatRelay>();
        ChatRelay.PlayerName = _appConfig.UserInfo.Name;

        EventManager = KarmaManagers.EventManager = new EventManager();

        AiManager = KarmaManagers.AiManager = new AiManager();

        StudentManager = KarmaManagers.StudentManager = new StudentManager();

        TabletManager = KarmaManagers.TabletManager = new TabletManager();

        BoardManager = KarmaManagers.BoardManager = new BoardManager();

        var teacherAvatar = UnityGameState.TeacherAvatar;
        // VR input when OculusMode is on; otherwise the standard input manager, which also
        // receives the scenario's score-disabled flag.
        InputManager = KarmaManagers.InputManager = InterLevelData.OculusMode ? new VrInputManager(teacherAvatar) : new InputManager(teacherAvatar, UnityGameState.Scenario.ScoreDisabled);

        SnapshotManager = KarmaManagers.SnapshotManager = new SnapshotManager(_appConfig, UnityGameState);

        // When video logging is off, a null manager is used, so the later StartRecord and
        // StopRecord calls need no flag check.
        VideoLogManager = KarmaManagers.VideoLogManager = _appConfig.EnableVideoLog ? (IVideoLogManager)new VideoLogManager(Camera.main.gameObject) : new NullVideoLogManager();

        NetworkActionRegistrar = gameObject.AddComponent<NetworkActionRegistrar>();

        // Settings
        ClassroomObjectsManager.ActionFactory = ActionFactory;
        // ClassroomObjectsManager was built in CreateScene before these managers existed, so they
        // are handed to it here.
        ClassroomObjectsManager.EventManager = EventManager;
        ClassroomObjectsManager.BoardManager = BoardManager;

        // Event Subscription
        ClassroomObjectsManager.OnSmartBoardTextureReady += SendSmartBoardTexture;
        // Rendered board textures are forwarded to other players as JPG bytes by the two Send
        // handlers.
        ClassroomObjectsManager.OnBlackBoardTextureReady += SendBlackBoardTexture;
        EventManager.OnShowLecture += OnShowLecture;
        EventManager.QuitGame += QuitGame;
        EventManager.OnClassRoomStateChanged += ClassroomChangeState;
        EventManager.OnSmartBoardClosed += OnSmartBoardClosed;
        EventManager.OnBlackBoardClosed += OnBlackBoardClosed;
        EventManager.ClassParamsUpdated += OnClassParamsUpdated;
        EventManager.OnStarted += OnActionStarted;
        EventManager.OnBlackScreenFlash += OnBlackScreenFlash;
        // Pause, resume and speed buttons in the interface drive KarmaTime and audio through the
        // handlers below.
        InterfaceManager.GamePaused += OnGamePaused;
        InterfaceManager.GameResumed += OnGameResumed;
        InterfaceManager.GameTimeFaster += OnGameTimeFaster;
        InterfaceManager.GameTimeSlower += OnGameTimeSlower;

        // ScenarioId is read here, so a caller must set it before Init for the interface to show
        // it.
        InterfaceManager.SetGameInfo(_appConfig, UnityGameState, ScenarioId);
        InterfaceManager.ScenarioStartClicked += OnScenarioStartClicked;


        AudioManager.Play2DSimple(PrefabType.ClassStartBell);

        // If connection is unestablished we overwrite IsSpecsReady boolean to true. 
        if (!KarmaNetwork.IsConnected)
            IsSpecsReady = true;

        // Offline play is forced ready just above, so the lecture can start without waiting for
        // spectators.
        KarmaAnalytics.PostScenarioStartedData(UnityGameState.Scenario.Name, false);
    }

    protected void CreateScene()
    {
        // Applies AI defaults to the scenario environment before the classroom and students are
        // read from it.
        InterLevelData.ScenarioEnvironment.SetAiDefaults();

        var classroom = InterLevelData.ScenarioEnvironment.Classroom;
        // The visual is resolved by name, and the prefab path repeats its name, e.g. PrefabName
        // "Room" loads "Prefabs/Room/Room".
        classroom.Visual = UnityGameState.Visuals.GetVisual<ScenarioManagerLibrary.VisualsNamespace.ClassroomVisual>(classroom.VisualName);
        var classroomView = KarmaNetwork.Instantiate("Prefabs/" + classroom.Visual.PrefabName + "/" + classroom.Visual.PrefabName);
        ClassroomObjectsManager = KarmaManagers.ClassroomObjectsManager = new ClassroomObjectsManager(classroom, classroomView, UnityGameState.NpcAvatars);
        if (KarmaNetwork.IsConnected)
        {
            Debug.Log("Sending classrom view : " + classroomView.GetPhotonView().viewID);
            // Buffered, so players who join later still receive the classroom view id.
            PhotonView.RPC("SetClassroom", PhotonTargets.OthersBuffered, classroomView.GetPhotonView().viewID);
        }
        // The teacher is spawned at the classroom's TeacherStart slot; InstantiatePlayer may be
        // overridden.
        var teacherView = InstantiatePlayer(ClassroomObjectsManager.TeacherStart.gameObject);
        if (!InterLevelData.KinectMode)
        {
            // Outside Kinect mode the first Renderer found under the teacher is switched off.
            teacherView.GetComponentInChildren<Renderer>().enabled = false;
        }
        var teacherAvatar = teacherView.GetComponent<TeacherAvatar>();
        // Students use their desk number as AvatarId, and the teacher gets -1.
        teacherAvatar.AvatarId = -1;
        UnityGameState.TeacherAvatar = teacherAvatar;
        UnityGameState.TeacherAvatar.OculusMode = InterLevelData.OculusMode;
        UnityGameState.TeacherAvatar.Teacher = UnityGameState.Teacher;
        // A scenario start point sets both position and rotation. Without one, only the position
        // is taken from TeacherStart, and the rotation is left as spawned.
        if (UnityGameState.TeacherAvatar.Teacher.TeacherStartPoint != null)
        {
            var teacher = UnityGameState.TeacherAvatar.Teacher;
            teacherView.transform.position = new Vector3(
                teacher.TeacherStartPoint.PosX,
                teacher.TeacherStartPoint.PosY,
                teacher.TeacherStartPoint.PosZ);
            teacherView.transform.eulerAngles = new Vector3(
                teacher.TeacherStartPoint.RotX,
                teacher.TeacherStartPoint.RotY,
                teacher.TeacherStartPoint.RotZ);
        }
        else
        {
            teacherView.transform.position = ClassroomObjectsManager.TeacherStart.position;
        }

        foreach (var student in classroom.Students)
        {
            // A student whose desk has no chair gets no avatar and is skipped.
            var chair = ClassroomObjectsManager.GetChair(student.DeskNumber);
            if (chair == null)
                continue;
            // Student prefabs load from "Prefabs/Students/<PrefabName>".
            var studentView = KarmaNetwork.Instantiate("Prefabs/Students/" + student.Visual.PrefabName);
            var avatar = studentView.GetComponent<StudentAvatar>();
            avatar.Init(new StudentAvatarParameters
            {
                Student = student,
                AiSettings = UnityGameState.Scenario.AISettings,
                PersonalEnvironment = new PersonalEnvironment
                {
                    Desk = ClassroomObjectsManager.GetDesk(student.DeskNumber),
                    Chair = chair,
                    TableTop = ClassroomObjectsManager.GetTableTop(student.DeskNumber),
                    ChairSitSlot = ClassroomObjectsManager.GetChairSitSlot(student.DeskNumber),
                    ChairStandSlot = ClassroomObjectsManager.GetChairStandSlot(student.DeskNumber),
                    DeskSitPosSlot = ClassroomObjectsManager.GetDeskSitPos(student.DeskNumber),
                    DeskStandPosSlot = ClassroomObjectsManager.GetDeskStandPos(student.DeskNumber)
                }
            });
            // NpcAvatars is keyed by desk number, so two students on the same desk leave only the
            // later avatar.
            UnityGameState.NpcAvatars[student.DeskNumber] = avatar;
            avatar.AvatarId = student.DeskNumber;
            if (KarmaNetwork.IsConnected)
                PhotonView.RPC("SetStudent", PhotonTargets.OthersBuffered, avatar.gameObject.GetPhotonView().viewID, student);
        }
        // The list holds every scenario desk number, including desks skipped above for lacking a
        // chair.
        ClassroomObjectsManager.RemoveUnusedSeats(classroom.Students.Select(x => x.DeskNumber).ToArray());
    }

    protected virtual void Start()
    {
        Logger.OnQuit();
        // Board textures are rendered after Init has built ClassroomObjectsManager, which Start
        // relies on.
        StartCoroutine(InitSmartboardTextures());
    }

    protected IEnumerator InitSmartboardTextures()
    {
        // The smart board is rendered first; yield return null resumes on the next frame, so the
        // two renders land on separate frames.
        ClassroomObjectsManager.RenderSmartBoardTexture();
        yield return null;
        ClassroomObjectsManager.RenderBlackBoardTexture();
    }

    protected void OnBlackScreenFlash(float duration)
    {
        // These network handlers use PhotonTargets.Others without buffering, so players who join
        // later miss earlier calls.
        if (KarmaNetwork.IsConnected)
            PhotonView.RPC("OnBlackScreenFlash", PhotonTargets.Others, duration);
    }

    protected void OnClassParamsUpdated(TeacherParams tParams)
    {
        if (KarmaNetwork.IsConnected)
            PhotonView.RPC("OnClassParamsUpdated", PhotonTargets.Others, tParams.ConcentrationAvg, tParams.EnjoymentAvg, tParams.KnowledgeAvg);
    }

    protected void OnSmartBoardClosed()
    {
        // The new texture reaches other players through SendSmartBoardTexture, which Init
        // subscribed to OnSmartBoardTextureReady.
        ClassroomObjectsManager.RenderSmartBoardTexture();
    }

    protected void SendSmartBoardTexture(Texture2D tex)
    {
        if (KarmaNetwork.IsConnected)
            PhotonView.RPC("OnSmartBoardTextureChange", PhotonTargets.Others, tex.EncodeToJPG());
    }

    protected void OnBlackBoardClosed()
    {
        // Same path as the smart board: the re-render feeds SendBlackBoardTexture through its Init
        // subscription.
        ClassroomObjectsManager.RenderBlackBoardTexture();
    }
    protected void SendBlackBoardTexture(Texture2D tex)
    {
        if (KarmaNetwork.IsConnected)
            PhotonView.RPC("OnBlackBoardTextureChange", PhotonTargets.Others, tex.EncodeToJPG());
    }

    protected void OnShowLecture(ExecutableAction executableAction)
    {
        if (KarmaNetwork.IsConnected)
            PhotonView.RPC("OnShowLecture", PhotonTargets.Others, new NetworkAction(executableAction));
    }

    [UnityEngine.RPC]
    protected void ReceiveStarCount(string specName, int starCount)
    {
        // Shows a spectator's star count, keyed by spectator name.
        InterfaceManager.SetSpecStarCount(specName, starCount);
    }

    public void SetGameTime(int time)
    {
        // Overwrites GameTime, and Update keeps adding to it. E.g. setting 700 while MaxGameTime
        // is 600 ends the lecture on the next frame in which the lecture is running.
        GameTime = time;
    }

    public void QuitGame()
    {
        // In the tutorial, quitting goes through the normal lecture end. Otherwise coroutines
        // stop, the abort is posted with truncated time, the main menu loads, the scenario list is
        // requested and recording stops.
        SessionRecorder.RecordGameState("Game quit early");
        if (InterLevelData.GameTier == "Tutorial")
        {
            OnLectureEnd();
        }
        else
        {
            CoroutineStarter.StopAllCoroutines();
            KarmaAnalytics.PostScenarioAbortedData(
                UnityGameState.Scenario.Name, (int)KarmaTime.Time, false);
            KarmaNetwork.LoadLevel("MainMenuScene");
            MenuNavigator.DelayedProceed(false, MenuType.Scenarios);
            SessionRecorder.StopRecord();
        }
    }

    #region Updates

    protected virtual GameObject InstantiatePlayer(GameObject spawnSlot)
    {
        GameObject player;
        // With a teacher visual the prefab is "Prefabs/<VisualName>/Teacher2"; without one,
        // "Prefabs/Teacher/Teacher2".
        if (UnityGameState.Teacher.VisualName != null)
        {
            player = KarmaNetwork.Instantiate("Prefabs/" + UnityGameState.Teacher.VisualName + "/Teacher2");
        }
        else
        {
            player = KarmaNetwork.Instantiate("Prefabs/Teacher/Teacher2");
        }
        if (InterLevelData.KinectMode)
        {
            // In Kinect mode the player is placed on the slot, uses it as offset node, and its
            // controller is registered with the scene's KinectManager.
            player.transform.position = spawnSlot.transform.position;
            player.GetComponent<AvatarController>().offsetNode = spawnSlot;
            FindObjectOfType<KinectManager>().avatarControllers.Add(player.GetComponent<AvatarController>());
        }
        // The start position is recorded in every mode.
        player.GetComponent<TeacherAvatar>().SetStartPosition(spawnSlot.transform.position);
        return player;
    }

    protected virtual void Update()
    {
        // Space starts the lecture too, still subject to the IsSpecsReady gate in
        // OnScenarioStartClicked.
        if (Input.GetKeyDown(KeyCode.Space) && !IsLectureStarted)
        {
            OnScenarioStartClicked();
        }
        // GameTime grows every frame by KarmaTime.DeltaTime, also before the lecture starts and
        // after it ends.
        GameTime += KarmaTime.DeltaTime;
        if (IsLectureStarted && !IsLectureDone)
        {
            // Managers run only while the lecture is running. The interface and AI receive
            // GameTime, and the interface also receives the teacher avatar.
            EventManager.Update();
            InterfaceManager.Update(GameTime, UnityGameState.TeacherAvatar);
            InputManager.Update();
            StudentManager.Update();
            AiManager.Update(GameTime);

            // E.g. with MaxGameTime 600, the first frame past 600 rings the bell and calls
            // OnLectureEnd 1.75 s later. IsLectureDone is set at once, so this block runs only
            // once.
            if (GameTime > UnityGameState.MaxGameTime)
            {
                AudioManager.Play2DSimple(PrefabType.ClassStartBell);
                Debug.Log("<Jordan> Played LessonEnd Ring");
                Invoke("OnLectureEnd",1.75f);
                IsLectureDone = true;
            }
        }
    }

    protected virtual void FixedUpdate()
    {
        // AI fixed updates also run before the lecture starts, as long as it is not done and the
        // scenario enables AI.
        if (!IsLectureDone && UnityGameState.Scenario.EnableAi)
            AiManager.FixedUpdate();
    }

    private void SaveGame()
    {
        // Captures the event state at whole seconds of GameTime, e.g. 125.8 becomes 125.
        var data = EventManager.GetSaveState(Mathf.FloorToInt(GameTime));
        // The extra types let the serializer handle derived types inside SaveData.
        var serializer = new XmlSerializer(typeof(SaveData), UnityExtensions.TypesToSerialize);
        var stream = new MemoryStream();
        serializer.Serialize(stream, data);
        // The stream is rewound after writing so the reader starts at the beginning of the XML.
        stream.Position = 0;
        var sr = new StreamReader(stream);
        var saveData = sr.ReadToEnd();

        if (KarmaNetwork.IsConnected)
            ApiManager.PostSave(PhotonNetwork.room.name, Mathf.FloorToInt(GameTime), saveData);

        // The save goes under
        // Application.dataPath/Resources/<ScenarioPath>/<SelectedScenario>/save/save.xml;
        // File.Create replaces an existing file.
        var path = Application.dataPath + "/Resources/" + 
            _appConfig.GameConfig.ScenarioPath + "/" +
            _appConfig.GameConfig.SelectedScenario + "/save/save.xml";
        using (var file = File.Create(path))
        {
            var bytes = Encoding.UTF8.GetBytes(saveData);
            file.Write(bytes, 0, bytes.Length);
        }

        Assets.Scripts.UI.Console.Log("Game has been saved to : " + path);
    }

    
    #endregion

    #region Event Handlers

    protected void OnScenarioStartClicked()
    {
        // Start requests are ignored until spectators are ready (always true offline).
        if (!IsSpecsReady)
            return;
        IsLectureStarted = true;
        InterfaceManager.OnStartButtonDisabled();
        if (UnityGameState.Scenario.ScoreDisabled)
        {
            InterfaceManager.FillSliders();
        }
        // Resuming unpauses KarmaTime and audio and notifies other players.
        OnGameResumed();
        var www = ApiManager.PostGameStarted(UnityGameState.GameId);
        // The game-started ping runs in a coroutine so the start does not wait for the server.
        StartCoroutine(SendGameStartedCoroutine(www));
        AudioManager.Play2D(PrefabType.ClassAmbiance, this);
        if (VideoLogManager != null)
        {
            VideoLogManager.StartRecord();
        }
        if (KarmaNetwork.IsConnected)
        {
            // Buffered, so spectators joining later also see that the lecture has started.
            PhotonView.RPC("ScenarioStartClicked", PhotonTargets.OthersBuffered);
        }
    }

    private IEnumerator SendGameStartedCoroutine(WWW www)
    {
        yield return www;
        // A failed ping is only logged; nothing is retried.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("Sending game started ping failed. Error : " + www.error);
        }
    }

    protected void OnGamePaused()
    {
        // Pausing freezes KarmaTime, pauses audio, tells other players and records the pause in
        // the session.
        KarmaTime.IsPaused = true;
        AudioManager.PauseAll();
        if (KarmaNetwork.IsConnected)
            PhotonView.RPC("OnGamePaused", PhotonTargets.Others);
        SessionRecorder.RecordGameState("Game paused");
    }

    protected void OnGameResumed()
    {
        // A resume is also recorded here only if the game was actually paused.
        if (KarmaTime.IsPaused)
            SessionRecorder.RecordGameState("Game resumed");
        KarmaTime.IsPaused = false;
        AudioManager.ResumeAll();
        if (KarmaNetwork.IsConnected)
            PhotonView.RPC("OnGameResumed", PhotonTargets.Others);
        SessionRecorder.RecordGameState("Game resumed");

    }

    private void OnGameTimeSlower()
    {
        // Each button press changes the time scale by 0.2.
        OnGameTimeSlower(0.2f);
    }

    private void OnGameTimeFaster()
    {
        OnGameTimeFaster(0.2f);
    }

    private void OnGameTimeSlower(float decrement)
    {
        // E.g. a scale of 1.0 becomes 0.8. The new scale is then registered with EventManager as a
        // GameSpeedChange action by the teacher.
        KarmaTime.TimeScale -= decrement;
        var exec = ActionFactory.CreateAction(typeof(GameSpeedChange), UnityGameState.TeacherAvatar, null);
        ((GameSpeedChange)(exec.Action)).GameSpeed = KarmaTime.TimeScale;
        EventManager.Register(null, exec);
    }

    private void OnGameTimeFaster(float increment)
    {
        // Mirror of the slower path: 1.0 becomes 1.2, and a GameSpeedChange action carrying it is
        // registered.
        KarmaTime.TimeScale += increment;
        var exec = ActionFactory.CreateAction(typeof(GameSpeedChange), UnityGameState.TeacherAvatar, null);
        ((GameSpeedChange)(exec.Action)).GameSpeed = KarmaTime.TimeScale;
        EventManager.Register(null, exec);
    }

    private void ClassroomChangeState(ClassroomChangeParams changeParams)
    {
        // Classroom state changes from events are passed straight to the classroom objects.
        ClassroomObjectsManager.OnClassroomStateChanged(changeParams);
    }

    private void OnActionStarted(ActionStartedArgs args)
    {
        // Chat notices are built only for networked games.
        if (!KarmaNetwork.IsConnected) return;
        if (args.ExecutableAction.Action.IsMisbehaviour)
        {
            // A misbehaviour's actor is cast to StudentAvatar, so only student actors may raise
            // one.
            var student = ((StudentAvatar)args.ExecutableAction.Actor).Student.Name;
            var action = Localizer.Instance.GetString(args.ExecutableAction.Action.StringId);
            var message = Localizer.Instance.GetString(StringId.ChatMisbehaviourMessage, student, action);
            ChatRelay.SendChat(message, true, MessageType.Misbehaviour);
        }
        if (args.ExecutableAction is TeacherExecutableAction && args.ExecutableAction.TargetExecutableAction != null)
        {
            // A teacher action aimed at another action posts a dealing message that names the
            // student, the offence and how it was handled.
            var student = ((StudentAvatar)args.ExecutableAction.TargetExecutableAction.Actor).Student.Name;
            var offense = Localizer.Instance.GetString(args.ExecutableAction.TargetExecutableAction.Action.StringId);
            var handling = Localizer.Instance.GetString(args.ExecutableAction.Action.StringId);
            var message = Localizer.Instance.GetString(StringId.ChatDealingMessage, student, offense, handling);
            ChatRelay.SendChat(message, true, MessageType.Dealing);
        }

        if (args.ExecutableAction is TeacherSendToOfficeExecutable)
        {
            // Sending a student to the office makes other players drop focus from that target's
            // view.
            PhotonView.RPC("OnForceUnfocus", PhotonTargets.Others, args.ExecutableAction.Target.gameObject.GetPhotonView().viewID);
        }
    }

    protected virtual void OnLectureEnd()
    {
        // Player finished scenario
        CoroutineStarter.StopAllCoroutines();
        // Frees and resets the cursor so the end screens can be used.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);

        PlayerPrefs.SetInt(UnityGameState.Scenario.Name, 2);
        AudioManager.StopAll();
        // Pausing here stops time and audio and also tells other players.
        OnGamePaused();
        IsLectureDone = true;
        InterLevelData.FinishedScenarioName = UnityGameState.Scenario.Name;
        Cursor.lockState = CursorLockMode.None;
        KarmaCursor.Set(KarmaCursorMode.Normal);
        InterfaceManager.ShowStudentTooltip(false, null);

        VideoLogManager.StopRecord();

        if (InterLevelData.GameTier == "Tutorial")
        {
            if (InterfaceManager.CompletedTutorialPartCount == 4) //all parts completed
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete);
            else //one or more parts skipped
                KarmaAnalytics.PostScenarioAbortedData(
                   UnityGameState.Scenario.Name, (int)KarmaTime.Time, false);
        }


        // EventManager builds the report; score and level in the analytics below come from it.
        var report = EventManager.OnLectureEnd();
        var receivers = new List<string>();
        if (KarmaNetwork.IsTeacher)
        {
            // Only the teacher collects the other players' ids as report receivers, so the list is
            // empty otherwise.
            receivers.AddRange(PhotonNetwork.otherPlayers.Select(KarmaNetwork.GetId));
        }
        KarmaAnalytics.PostScenarioCompletedData(
            UnityGameState.Scenario.Name, 0, report.LectureResult.Score, false);
        SnapshotManager.OnLectureEnd(receivers, report);
        // The device identifier is posted as the character parameter.
        FirebaseLogLectureEnd(SystemInfo.deviceUniqueIdentifier, report.Level, report.LectureResult.Score);

        if (KarmaNetwork.IsTeacher)
        {
            // The teacher hides the room from listing and sends the report buffered, so later
            // joiners still get it.
            PhotonNetwork.room.visible = false;
            PhotonView.RPC("OnLectureEnd", PhotonTargets.OthersBuffered, report);
        }
        SessionRecorder.RecordGameState("Game ended");
        SessionRecorder.StopRecord();
    }
    #endregion

    #region Photon Overrides
    public override void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        Debug.Log("player connected : " + player.name);
        Assets.Scripts.UI.Console.Log("player connected : " + player.name);
        // Join and leave notices go into the chat through EventManager in blue as connection
        // messages.
        EventManager.OnChatReceived("[" + player.name + "] " + Localizer.Instance.GetString(StringId.PlayerConnected), Color.blue,
                    MessageType.Connection);
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        Debug.Log("player disconnected : " + player.name);
        Assets.Scripts.UI.Console.Log("player disconnected : " + player.name);

        EventManager.OnChatReceived("[" + player.name + "] " + Localizer.Instance.GetString(StringId.PlayerDisconnected), Color.blue,
                    MessageType.Connection);
    }

    private void OnApplicationQuit()
    {
        // Logger.OnQuit is also called from Start.
        Logger.OnQuit();
    }

    protected void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Write order: GameTime, a flag plus classroom data, a flag plus interface data, then
        // KarmaTime Time, TimeScale, IsPaused and ScenarioPercentage. A reader must read in the
        // same order, and the flags tell it whether each section follows. Nothing is read when not
        // writing.
        if (stream.isWriting)
        {
            stream.SendNext(GameTime);
            if (ClassroomObjectsManager != null)
            {
                stream.SendNext(true);
                ClassroomObjectsManager.Serialize(stream);
            }
            else
            {
                stream.SendNext(false);
                Debug.Log("classroomManager null");
            }

            if (InterfaceManager != null)
            {
                stream.SendNext(true);
                InterfaceManager.Serialize(stream);
            }
            else
            {
                stream.SendNext(false);
                Debug.Log("interfaceManager null");
            }
            stream.SendNext(KarmaTime.Time);
            stream.SendNext(KarmaTime.TimeScale);
            stream.SendNext(KarmaTime.IsPaused);
            stream.SendNext(KarmaTime.ScenarioPercentage);
        }
    }

    public override void OnDisconnectedFromPhoton()
    {
        base.OnDisconnectedFromPhoton();
        Debug.Log("Disconnected...");
    }

    #endregion


    #region Spec Rpc
    public void OnSpecLoaded(PhotonPlayer spec)
    {
        // A newly loaded spectator gets the smart board through the re-render and its texture
        // event.
        ClassroomObjectsManager.RenderSmartBoardTexture();
    }

    public void ForceLectureEnd()
    {
        // Public entry for ending the lecture from outside this component.
        OnLectureEnd();
    }
    #endregion

    #region Playback
    private IEnumerator Playback(SessionRecorder.Record record)
    {
        Debug.Log("Playback Started!");
        var index = 0;
        var eventManager = KarmaManagers.EventManager;
        var avatars = GameObject.FindObjectsOfType<Assets.Scripts.Avatar>().ToList();
        while (true)
        {
            var entry = record.Executables[index];
            // Each WaitForSeconds counts from the previous entry, so stamps 2 and 3 fire at 2 s
            // and 5 s.
            yield return new WaitForSeconds(entry.TimeStamp);
            // The action type is looked up by name in the ScenarioManagerLibrary assembly.
            var action = System.Reflection.Assembly.Load("ScenarioManagerLibrary").GetType(entry.Action);
            // Any actor name containing "Teacher" maps to the teacher avatar; otherwise the avatar
            // is matched by GameObject name.
            var actor = (entry.Actor.Contains("Teacher")) ? avatars.FirstOrDefault(a => a is TeacherAvatar) : avatars.FirstOrDefault(a => a.name == entry.Actor);
            ExecutableAction exec = null;
            if (entry.Target == "All")
            {
                // Target "All" means every avatar except the teacher.
                var targets = avatars.Where(a => !(a is TeacherAvatar)).ToList();
                exec = KarmaManagers.ActionFactory.CreateAction(action, actor, null, targets);
            }
            else
            {
                var target = avatars.FirstOrDefault(a => a.name == entry.Target);
                exec = KarmaManagers.ActionFactory.CreateAction(action, actor, target);
            }
            eventManager.FireAction(exec);
            index++;

            // After the last entry playback ends and SessionRecorder.InPlayback is cleared.
            if (index == record.Executables.Count)
            {
                Debug.Log("Playback Finished!");
                SessionRecorder.InPlayback = false;
                break;
            }
        }
    }
    #endregion
    #region Firebase
    public void FirebaseLogLectureEnd(string character, int level, int score)
    {
        // Posts a score event to Firebase with character, level and score parameters.
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, new Parameter[]{
                      new Parameter(FirebaseAnalytics.ParameterCharacter, character),
                      new Parameter(FirebaseAnalytics.ParameterLevel, level),
                      new Parameter(FirebaseAnalytics.ParameterScore, score)});
    }
    #endregion

}
