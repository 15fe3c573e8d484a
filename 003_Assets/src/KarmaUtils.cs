/*
 * Loads, caches and applies classroom scenarios, and supplies display data for students and
 * lecture actions, UI helpers, scenario-list and user-progress downloads, and end-game report
 * files. Scenario XML is parsed into GameState objects and cached by file path, either on the
 * calling thread or on a BackgroundWorker polled by a coroutine. StartScenario runs a fixed
 * sequence: build the UnityGameState, register the game with the server, load every audio and
 * image resource, then switch scene. Much of the code reads and writes the shared InterLevelData
 * globals (AppConfig, UnityGameState, GameId, ScenarioManager). SaveReport writes the
 * length-prefixed file layout that LoadReport and LoadReportSummary read back.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using EndGameReport = Assets.Scripts.EndGameReport;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;

using ScenarioManagerLibrary;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.Common.AppResources;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

using Photon;
using LitJson;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static helpers, many of them extension methods. The scenario caches and the background parser
/// are process-wide static state shared by every caller.
/// </summary>
public static class KarmaUtils
{
    #region Scenario

    /// <summary>
    /// Searched by GetScenario on the scenario's Name. Nothing in this class adds entries to it.
    /// </summary>
    private static List<GameState> CachedScenarios = new List<GameState>();
    /// <summary>
    /// Maps a gameState file path to its parsed result. A null value records a load that already
    /// failed, so the path is not read again.
    /// </summary>
    private static Dictionary<string, GameState> PathToScenario = new Dictionary<string, GameState>();
    /// <summary>
    /// Guards PathToScenario, which the BackgroundWorker thread in LoadScenarioAsync and the main
    /// thread can both touch.
    /// </summary>
    private static readonly object PathToScenarioLock = new object();

    /// <summary>
    /// Indexed directly by Scenario.EnvironmentId in SetEnvironment, so the list order must match
    /// the environment ids.
    /// </summary>
    public static List<ScenarioEnvironment> CachedEnvironments = new List<ScenarioEnvironment>();

    public static Dictionary<ScenarioEnvironment, Texture2D> CachedEnvironmentIcons = new Dictionary<ScenarioEnvironment, Texture2D>();

    /// <summary>
    /// Each lesson-phase set holds both the plain action type and its Executable counterpart.
    /// HashSet&lt;Type&gt; membership is by exact type, so a subclass of a listed type is not a
    /// member.
    /// </summary>
    public static readonly HashSet<Type> ValidIntroLessons = new HashSet<Type>
    {
        typeof(TeacherIntroDailyLife),
        typeof(TeacherIntroQuestion),
        typeof(TeacherIntroHistory),
        typeof(TeacherIntroDailyLifeExecutable),
        typeof(TeacherIntroQuestionExecutable),
        typeof(TeacherIntroHistoryExecutable)
    };

    public static readonly HashSet<Type> ValidMidLessons = new HashSet<Type>
    {
        typeof(TeacherMidEbook),
        typeof(TeacherMidBook),
        typeof(TeacherMidConcrete),
        typeof(TeacherMidAbstract),
        typeof(TeacherMidEbookExecutable),
        typeof(TeacherMidBookExecutable),
        typeof(TeacherMidConcreteExecutable),
        typeof(TeacherMidAbstractExecutable)
    };

    public static readonly HashSet<Type> ValidOutroLessons = new HashSet<Type>
    {
        typeof(TeacherOutroHomework),
        typeof(TeacherOutroQuiz),
        typeof(TeacherOutroHomeworkExecutable),
        typeof(TeacherOutroQuizExecutable)
    };

    /// <summary>
    /// Keys are only the plain action types, and TeacherIntroNoWarmup appears here but not in
    /// ValidIntroLessons. Alpha is 255 in every entry.
    /// </summary>
    private static readonly Dictionary<Type, Color> teacherLectureActionColors
        = new Dictionary<Type, Color>()
        {
            { typeof(TeacherIntroDailyLife      ), new Color32(255, 0  , 99, 255) },
            { typeof(TeacherIntroHistory        ), new Color32(205, 131, 47, 255) },
            { typeof(TeacherIntroNoWarmup       ), new Color32(5  , 190, 236, 255) },
            { typeof(TeacherIntroQuestion       ), new Color32(74 , 200, 4, 255) },
            { typeof(TeacherMidAbstract         ), new Color32(113, 255, 86, 255) },
            { typeof(TeacherMidBook             ), new Color32(167, 189, 54 , 255) },
            { typeof(TeacherMidConcrete         ), new Color32(74 , 99 , 211, 255) },
            { typeof(TeacherMidEbook            ), new Color32(113, 255, 86, 255) },
            { typeof(TeacherOutroHomework       ), new Color32(146, 11 , 222, 255) },
            { typeof(TeacherOutroQuiz           ), new Color32(9  , 99 , 199, 255) }
        };

    /// <summary>
    /// Linear search that returns the first cached state whose Scenario.Name matches, or null when
    /// none does.
    /// </summary>
    public static GameState GetScenario(string scenarioName)
    {
        return CachedScenarios.Find(gs => gs.Scenario.Name == scenarioName);
    }

    /// <summary>
    /// Synchronous load on the caller's thread. A cached entry is returned as is, including a
    /// cached null from an earlier failed load.
    /// </summary>
    public static GameState LoadScenario(string gameStatePath)
    {
        GameState scenarioState;
        bool cached;
        // Only the lookup is done under the lock. LoadScenarioInternal takes the lock again to
        // store its result.
        lock (PathToScenarioLock) cached = PathToScenario.TryGetValue(gameStatePath, out scenarioState);
        if (cached)
        {
            return scenarioState;
        }

        return LoadScenarioInternal(gameStatePath);
    }

    /// <summary>
    /// Coroutine that parses a scenario off the main thread and reports the result through
    /// onScenarioParsed(state, cancelled). On a cache hit, the callback runs at once with the
    /// cached state and cancelled = false, without starting a worker.
    /// </summary>
    public static IEnumerator LoadScenarioAsync(string gameStatePath, Action<GameState, bool> onScenarioParsed)
    {
        GameState gameState;
        bool isCancelled = false;
        bool cached;
        lock (PathToScenarioLock) cached = PathToScenario.TryGetValue(gameStatePath, out gameState);
        if (!cached)
        {
            // Requests cancellation of any earlier async load, so only the newest worker is
            // tracked in scenarioParser.
            StopLoadingScenarios();

            // WorkerSupportsCancellation must be true, or the CancelAsync call in
            // StopLoadingScenarios would throw.
            BackgroundWorker bw = new BackgroundWorker { WorkerSupportsCancellation = true };
            scenarioParser = bw;
            bw.DoWork += (sender, args) =>
            {
                gameState = LoadScenarioInternal(gameStatePath);
                // The cancel flag is captured after parsing and is passed to the callback.
                isCancelled = bw.CancellationPending;
            };
            bw.RunWorkerAsync();

            // Polls once per frame until DoWork returns. The callback therefore always runs on the
            // coroutine's thread, never on the worker.
            while (bw.IsBusy)
            {
                yield return null;
            }

            scenarioParser = null;
        }
        // A superseded load still delivers its state here, with the flag set to true, so callers
        // can ignore it.
        if (onScenarioParsed != null) onScenarioParsed(gameState, isCancelled);
    }

    /// <summary>
    /// Reads and parses one file and always caches the outcome. It returns null for an empty file
    /// or for any read or parse exception, which are logged rather than rethrown.
    /// </summary>
    private static GameState LoadScenarioInternal(string gameStatePath)
    {
        GameState gameState = null;
        try
        {
            string xmlStr = File.ReadAllText(gameStatePath);
            if (xmlStr.Length == 0)
            {
                Debug.LogWarning("Scenario string is empty: " + gameStatePath);
            }
            else
            {
                // The XML text is handed to the shared ScenarioManager, so parsing depends on
                // InterLevelData.ScenarioManager being set up first.
                gameState = InterLevelData.ScenarioManager.LoadGameStateByStr(xmlStr);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Error: could not read scenario data from " + gameStatePath);
            Debug.LogException(e);
        }

        // The result is cached even when it is null, so a missing, empty or unparsable file is not
        // re-read for the same path. This can be reached from the worker thread and the main
        // thread at once, so the dictionary is written under a lock.
        lock (PathToScenarioLock) PathToScenario[gameStatePath] = gameState;
        return gameState;
    }

    /// <summary>
    /// CancelAsync only sets CancellationPending. DoWork never checks it mid-parse, so the file is
    /// still parsed and cached, and the flag is only read once parsing ends.
    /// </summary>
    public static void StopLoadingScenarios()
    {
        if (scenarioParser != null)
        {
            scenarioParser.CancelAsync();
            scenarioParser = null;
        }
    }

    /// <summary>
    /// Builds a three-part text: the localized personality-type name, the OCEAN values, then the
    /// bio.
    /// </summary>
    public static string GetBio(this Student student)
    {
        // A fixed personality type yields its standard OCEAN values. Random falls back to the
        // values stored on the student.
        var personality = student.PersonalityType != PersonalityType.Random
            ? OceanPersonality.GetPersonalityFrom(student.PersonalityType)
            : student.Personality;
        // The StringId member is found by name, e.g. "Personality" plus the type name. Enum.Parse
        // throws ArgumentException if no member has that name. In the bio, every literal "/t" is
        // removed and each newline is doubled to leave a blank line between paragraphs.
        return string.Format(
            "OCEAN: {0} {1}\n\n{2}",
            ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString(
                (StringId)Enum.Parse(typeof(StringId), "Personality" + student.PersonalityType)
            ),
            personality,
            (student.Bio ?? string.Empty).Replace("/t", string.Empty).Replace("\n", "\n\n")
        );
    }

    /// <summary>
    /// The sprite is looked up by the icon name in the student's Visual data.
    /// </summary>
    public static Sprite GetIcon(this Student student)
    {
        return KarmaResources.Load<Sprite>(PrefabType.StudentIcon, student.Visual.IconName);
    }

    /// <summary>
    /// Maps an action type to its runnable twin by naming convention, e.g. TeacherMidBook to
    /// Assets.Scripts.Actions.TeacherMidBookExecutable. Type.GetType returns null when no such type
    /// is found.
    /// </summary>
    public static Type GetExecutableType(this BaseAction action)
    {
        return Type.GetType("Assets.Scripts.Actions." + action.GetType().Name + "Executable");
    }

    /// <summary>
    /// TimelineIcon must name a PrefabType member exactly, or Enum.Parse throws. A null or empty
    /// value yields a null sprite.
    /// </summary>
    public static Sprite GetTimelineIcon(this TeacherLecture action)
    {
        if (!string.IsNullOrEmpty(action.TimelineIcon))
        {
            return KarmaResources.Load<Sprite>((PrefabType)Enum.Parse(typeof(PrefabType), action.TimelineIcon));
        }
        return null;
    }

    /// <summary>
    /// Looks up the exact runtime type. Any type without an entry, including the Executable
    /// variants, is drawn white.
    /// </summary>
    public static Color GetColor(this TeacherLecture action)
    {
        Color value;
        if (teacherLectureActionColors.TryGetValue(action.GetType(), out value))
        {
            return value;
        }
        return Color.white;
    }

    #endregion

    #region Utilities

    /// <summary>
    /// Built on each read under Application.persistentDataPath, which Unity keeps writable per
    /// platform.
    /// </summary>
    public static string ReportsSaveDir
    {
        get { return Path.Combine(Application.persistentDataPath, "SiniftaReports"); }
    }

    /// <summary>
    /// Sums the horizontal advance of each character at the given size, giving a width in pixels.
    /// An empty message gives 0.
    /// </summary>
    public static int CalculateStringLength(this Font font, string message, int fontSize)
    {
        int stringWidthInPixels = 0;
        CharacterInfo characterInfo = new CharacterInfo();

        char[] arr = message.ToCharArray();
        foreach (char c in arr)
        {
            // characterInfo is overwritten on each call, so only the current character's advance
            // is added.
            font.GetCharacterInfo(c, out characterInfo, fontSize);
            stringWidthInPixels += characterInfo.advance;
        }

        return stringWidthInPixels;
    }

    /// <summary>
    /// ToUpper uses the current culture, so the casing of some letters depends on the device
    /// locale.
    /// </summary>
    public static string GetUserFullName()
    {
        return string.Format("{0} {1}", InterLevelData.AppConfig.UserInfo.Name.ToUpper(), InterLevelData.AppConfig.UserInfo.Surname.ToUpper());
    }

    /// <summary>
    /// Formatted with the current culture's short date pattern, so the text differs between
    /// locales.
    /// </summary>
    public static string GetDate()
    {
        return DateTime.Now.ToShortDateString();
    }

    /// <summary>
    /// In English, 1 gives "1st", 22 gives "22nd", 3 gives "3rd" and 13 gives "13th". Any other UI
    /// language uses a trailing dot, e.g. 3 gives "3.".
    /// </summary>
    public static string ToOrdinal(this int number)
    {
        if (InterLevelData.AppConfig.UiConfig.Language == LanguageType.English)
        {
            string numberStr = number.ToString();
            // Numbers 10 to 20 skip the suffix checks, so 11, 12 and 13 take "th" instead of "st",
            // "nd" and "rd".
            if (number < 10 || number > 20)
            {
                if 		   (numberStr.EndsWith("1")) return numberStr + "st";
                else if (numberStr.EndsWith("2")) return numberStr + "nd";
                else if (numberStr.EndsWith("3")) return numberStr + "rd";
            }
            return number + "th";
        }
        return number + ".";
    }

    /// <summary>
    /// Relies on a StringId member having the same name as the type. Enum.Parse throws
    /// ArgumentException if there is none.
    /// </summary>
    public static StringId ToStringId(this Type type)
    {
        return (StringId)Enum.Parse(typeof(StringId), type.Name);
    }

    private static Canvas m_popupCanvas;
    /// <summary>
    /// Created lazily and kept across scene loads, so every popup shares one overlay canvas.
    /// Equals(null) also catches a canvas whose GameObject Unity has destroyed, which then gets
    /// rebuilt.
    /// </summary>
    public static Canvas PopupCanvas
    {
        get
        {
            if (m_popupCanvas == null || m_popupCanvas.Equals(null))
            {
                m_popupCanvas = new GameObject("InfoCanvas", 
                    typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster)
                ).GetComponent<Canvas>();
                m_popupCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                m_popupCanvas.sortingOrder = 2023;
                UnityEngine.Object.DontDestroyOnLoad(m_popupCanvas.gameObject);
            }
            return m_popupCanvas;
        }
    }

    /// <summary>
    /// Always loads the "InformationPanelMobile" prefab from Resources. Passing false keeps the
    /// prefab's local layout under the canvas instead of preserving its world position. onClosed is
    /// handed to the panel as is.
    /// </summary>
    public static void ShowPopup(string title, string content, string closeButtonLabel, Action onClosed = null)
    {
        string path = "Prefabs/UIPrefabs/InformationPanel";
        path += "Mobile";
        InformationPanel obj = UnityEngine.Object.Instantiate(Resources.Load<InformationPanel>(path), PopupCanvas.transform, false);
        obj.SetContent(title, content, closeButtonLabel, onClosed);
    }

    /// <summary>
    /// Clamps the panel's local position so its scaled rect stays inside the parent rect. Does
    /// nothing when the parent is not a RectTransform.
    /// </summary>
    public static void RestrictWithinParentBounds(this RectTransform panel)
    {
        var parentRT = panel.parent as RectTransform;
        if (parentRT == null) return;

        Rect parentRect = parentRT.rect;
        Rect panelRect = panel.rect;

        // Example: parent rect from (-100,-50) to (100,50) and a 40x20 panel centred at 0 with
        // scale 1 give half size (20,10). The allowed x range is then -80..80, so x = 95 is moved
        // to 80.
        Vector2 halfPanelSize = panelRect.size.ScaleWith(panel.localScale) * 0.5f;
        Vector3 deltaMin = parentRect.min - (panelRect.center - halfPanelSize);
        Vector3 deltaMax = parentRect.max - (panelRect.center + halfPanelSize);

        Vector3 pos = panel.localPosition;
        // If the scaled panel is larger than the parent, the lower bound exceeds the upper.
        // Mathf.Clamp then returns the upper bound.
        pos.x = Mathf.Clamp(pos.x, deltaMin.x, deltaMax.x);
        pos.y = Mathf.Clamp(pos.y, deltaMin.y, deltaMax.y);
        panel.localPosition = pos;
    }

    /// <summary>
    /// Walks upward from source.parent, so this is a strict ancestor test: it returns false when
    /// source and parent are the same transform.
    /// </summary>
    public static bool IsChildOf(this Transform source, Transform parent)
    {
        Transform curParent = source.parent;
        while (curParent != null)
        {
            if (curParent == parent) return true;
            curParent = curParent.parent;
        }
        return false;
    }

    /// <summary>
    /// Component-wise product, e.g. (2,3) scaled with (0.5,2) gives (1,6). This is the same result
    /// as Vector2.Scale.
    /// </summary>
    public static Vector2 ScaleWith(this Vector2 v1, Vector2 v2)
    {
        return new Vector2(
            v1.x * v2.x,
            v1.y * v2.y
        );
    }

    public static Vector3 ScaleWith(this Vector3 v1, Vector3 v2)
    {
        return new Vector3(
            v1.x * v2.x,
            v1.y * v2.y,
            v1.z * v2.z
        );
    }

    #endregion

    #region Coroutine

    /// <summary>
    /// Copies the scenario data into the runtime state. Visuals come from the shared
    /// ScenarioManager, not from gameState.
    /// </summary>
    public static UnityGameState GetUnityGameState(GameState gameState, int gameId, bool isCustomScenario)
    {
        return new UnityGameState
        {
            GameId = gameId,
            MaxGameTime = gameState.MaxGameTime,
            CurrentGameTime = gameState.CurrentGameTime,
            Scenario = gameState.Scenario,
            Teacher = gameState.Teacher,
            Visuals = InterLevelData.ScenarioManager.Visuals,
            IsCustomScenario = isCustomScenario
        };
    }

    /// <summary>
    /// Runs the start sequence in order: set the loading cursor, build the state with placeholder
    /// GameId -1, register the game, load every resource, then switch scene. The unnumbered wait
    /// before the scene switch keeps loading visible for at least 0.75 real seconds even when
    /// loading is faster.
    /// </summary>
    public static IEnumerator StartScenario(GameState gameState, bool isCustomScenario)
    {
        float startTime = Time.realtimeSinceStartup;
        KarmaCursor.LoadingMode = true;

        // The state must be stored globally before CreateGame, which reads the scenario from
        // InterLevelData.UnityGameState.
        InterLevelData.UnityGameState = GetUnityGameState(gameState, -1, isCustomScenario);
        yield return CreateGame(isCustomScenario);
        yield return InitializeResources(InterLevelData.UnityGameState);

        while (Time.realtimeSinceStartup - startTime < 0.75f) yield return null;

        // In a Photon room, play starts from the lobby scene, otherwise directly in the game
        // scene.
        string sceneName = KarmaNetwork.IsConnected && PhotonNetwork.inRoom ? "LobbyScene" : "GameScene";

        Debug.Log("Resource init for scenario : [" + InterLevelData.UnityGameState.Scenario.Name + "] is done in : [" + (Time.realtimeSinceStartup - startTime) + "] ms");

        KarmaCursor.LoadingMode = false;
        KarmaNetwork.LoadLevel(sceneName);
    }

    /// <summary>
    /// Stores the session id only when the server reply parses as an integer. doAfter runs only in
    /// that case, even when the id is 0 or negative.
    /// </summary>
    public static IEnumerator CreateSession(String UserID, Action doAfter)
    {
        var request = ApiManager.CreateSession(UserID);
        yield return request;
        
        if (string.IsNullOrEmpty(request.error))
        {
            Debug.Log(String.Format(" x{0}x ", request.text));
            Int32 sessionId;
            
            // The reply body is expected to be just the number, e.g. "42". Any other text counts
            // as a parse error.
            bool result = int.TryParse(request.text, out sessionId);
            if (result)
            {
                InterLevelData.SessionId = sessionId;
                if (sessionId > 0)
                {
                    Debug.Log("Successfull Creation of Session Id");
                }
                if (doAfter != null) doAfter();
            }
            else
            {
                Debug.Log("Parsing Error");
            }
        }
        else
        {
            Debug.Log("WWW Error Getting ");
        }
    }
    

    /// <summary>
    /// Registers a built-in scenario with the server and spreads the new id to
    /// InterLevelData.GameId, the current UnityGameState and the Photon room property "GameId".
    /// Custom scenarios are not registered, and the room property is set to -1.
    /// </summary>
    private static IEnumerator CreateGame(bool isCustomScenario)
    {
        // Without a network connection, "-1" is sent as the room name.
        var roomName = KarmaNetwork.IsConnected ? PhotonNetwork.room.name : "-1";

        // If registration fails, the GameId set by StartScenario stays at -1.
        if (!isCustomScenario)
        {
            var data = ApiManager.CreateGame(InterLevelData.AppConfig.UserInfo.Id, InterLevelData.UnityGameState.Scenario.Name, roomName, InterLevelData.UnityGameState.Scenario.ReadableName, InterLevelData.UnityGameState.Scenario.Description);
            yield return data;
            var createResult = ApiManager.ProcessCreateGame(data);

            if (createResult.IsSuccessful)
            {
                InterLevelData.GameId = createResult.GameInfo.GameInfoId;
                InterLevelData.UnityGameState.GameId = InterLevelData.GameId;
                KarmaNetwork.SetRoomProp("GameId", InterLevelData.GameId);
            }
            else
            {
                Debug.LogError("Creating game error : " + data.error);
            }
        }
        else
        {
            Debug.Log("Opening custom scenario, game will not be registered to database.");
            KarmaNetwork.SetRoomProp("GameId", -1);
        }
    }

    /// <summary>
    /// Starts one loading coroutine per resource name and waits until InitializedResourceCount
    /// reaches the number started. Loads therefore run side by side, and this coroutine ends only
    /// after all of them report.
    /// </summary>
    public static IEnumerator InitializeResources(UnityGameState gs)
    {
        int totalResourceCount = 0;
        foreach (var pair in gs.Scenario.ResourcesHolder.Resources)
        {
            var resourceNames = pair.Value.GetResourceNames();

            // Audio resources load clips. Every other resource kind is treated as a set of image
            // names.
            if (pair.Value is AudioSourceResource)
            {
                foreach (var resourceName in resourceNames)
                {
                    ++totalResourceCount;
                    CoroutineStarter.StartCoroutine(InitializeAudioClip(gs, resourceName));
                }
            }
            else
            {
                foreach (var resourceName in resourceNames)
                {
                    ++totalResourceCount;
                    CoroutineStarter.StartCoroutine(InitializeTexture(gs, resourceName));
                }
            }
        }

        // Each loader must increment the counter once on every path. A loader that skipped the
        // increment would keep this loop waiting forever.
        while (gs.InitializedResourceCount < totalResourceCount)
            yield return null;
    }

    /// <summary>
    /// Loads a clip from the scenario's audios folder. A missing or failed file adds no resource
    /// but still counts as initialized.
    /// </summary>
    private static IEnumerator InitializeAudioClip(UnityGameState gs, string clipName)
    {
        AudioClip clip = null;
        // A name already present, e.g. listed by two resources, is not loaded twice but is still
        // counted, so the total still matches.
        if (!gs.HasResource(clipName))
        {
            string path;
            if (gs.IsCustomScenario)
            {
                path = InterLevelData.StreamingAssetsPath + "/Scenarios/Custom/" + gs.Scenario.Name + "/audios/" + clipName;
            }
            else
            {
                // Audio paths for built-in scenarios have no language folder, unlike image paths.
                path = InterLevelData.StreamingAssetsPath + "/Scenarios/" + gs.Scenario.Name + "/audios/" + clipName;
            }

            if (File.Exists(path))
            {
                WWW audioRequest = new WWW("file://" + path);
                yield return audioRequest;
                if (string.IsNullOrEmpty(audioRequest.error))
                {
                    clip = audioRequest.GetAudioClipCompressed();
                }
            }

            // Naming the clip after its resource name lets it be identified later by that key.
            if (clip != null)
            {
                clip.name = clipName;
                gs.AddResource(clipName, clip);
            }
        }

        // Reached on every normal path, including the skipped and failed cases.
        ++gs.InitializedResourceCount;
    }

    /// <summary>
    /// Loads an image, trying in order: the local file, the server when OnlineMode is on, and
    /// finally the built-in default texture. Unlike audio, a texture is therefore always registered
    /// under the name.
    /// </summary>
    private static IEnumerator InitializeTexture(UnityGameState gs, string textureName)
    {
        Texture2D texture = null;
        if (!gs.HasResource(textureName))
        {
            string path;
            if (gs.IsCustomScenario)
            {
                path = InterLevelData.StreamingAssetsPath + "/Scenarios/Custom/" + gs.Scenario.Name + "/img/" + textureName;
            }
            else
            {
                // Built-in scenario images are taken from a folder for the current localizer
                // language.
                path = InterLevelData.StreamingAssetsPath + "/Scenarios/" + Localizer.Instance.CurrentLanguage + "/" + gs.Scenario.Name + "/img/" + textureName;
            }

            if (File.Exists(path))
            {
                var data = File.ReadAllBytes(path);
                // The 2x2 size is only a starting size: LoadImage resizes the texture to the
                // image's real dimensions.
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(data);
                texture = tex;
            }

            // The download is attempted only when no local file was found, and only in online
            // mode.
            if (texture == null && InterLevelData.AppConfig.OnlineMode)
            {
                var www = ApiManager.CallImage(gs.Scenario.Name, textureName);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    texture = www.texture;
                }
                else
                {
                    Debug.Log("Request for image [" + textureName + "] failed. Error: " + www.error);
                }
            }

            if (texture == null)
            {
                texture = KarmaResources.Load<Texture2D>(PrefabType.DefaultTexture);
            }

            texture.name = textureName;
            gs.AddResource(textureName, texture);
        }


        // Counted once per name, whether it was loaded now, taken from cache or replaced by the
        // default.
        ++gs.InitializedResourceCount;
    }

    /// <summary>
    /// Returns the score of the first level entry whose Level matches the scenario's, or 0 when the
    /// user has no entry for it.
    /// </summary>
    public static float GetScore(ScenarioInfo info)
    {
        var score = InterLevelData.AppConfig.LevelInfos.Infos.Any(x => x.Level == info.Level) ? InterLevelData.AppConfig.LevelInfos.Infos.First(x => x.Level == info.Level).Score : 0;
        return score;
    }

    /// <summary>
    /// Minimum score for a level to count as completed in GetLevel.
    /// </summary>
    public const float LevelPassScore = 50;

    /// <summary>
    /// Counts entries with a score of at least LevelPassScore, e.g. scores 70, 40 and 50 give 2.
    /// Duplicate entries for one level are each counted.
    /// </summary>
    public static int GetLevel()
    {
        var infos = InterLevelData.AppConfig.LevelInfos;
        var complatedLevelCount = 0;
        foreach (var levelInfo in infos.Infos.Where(y => y.Score >= LevelPassScore))
        {
            complatedLevelCount++;
        }
        return complatedLevelCount;
    }

    /// <summary>
    /// Both lesson-plan calls go straight to the shared ScenarioManager, which does the actual file
    /// work.
    /// </summary>
    public static void SaveLessonPlan(GameState state, string path)
    {
        InterLevelData.ScenarioManager.SaveLessonPlan(state, path);
    }

    public static LectureFlow LoadLessonPlan(string path)
    {
        return InterLevelData.ScenarioManager.LoadLessonPlan(path);
    }

    /// <summary>
    /// The worker of the most recent LoadScenarioAsync call, kept so StopLoadingScenarios can flag
    /// it. It is set back to null when that load finishes or is stopped.
    /// </summary>
    private static BackgroundWorker scenarioParser = null;

    /// <summary>
    /// Compares dotted versions part by part as numbers, so "1.9" sorts before "1.10"; a part that
    /// is not a number falls back to a plain string compare.
    /// </summary>
    public static int CompareVersions(string a, string b)
    {
        // string.Compare puts null before any non-null string, and two nulls compare equal.
        if (a == null || b == null)
            return string.Compare(a, b);
        var pa = a.Split('.');
        var pb = b.Split('.');
        // A missing part counts as 0, so "1.0" and "1" compare equal, and "1.2" is less than
        // "1.2.1".
        for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
        {
            int x = 0, y = 0;
            // If either side has a non-numeric part, e.g. "1.a", the whole strings are compared as
            // text instead.
            if (i < pa.Length && !int.TryParse(pa[i], out x))
                return string.Compare(a, b);
            if (i < pb.Length && !int.TryParse(pb[i], out y))
                return string.Compare(a, b);
            if (x != y)
                return x.CompareTo(y);
        }
        return 0;
    }

    /// <summary>
    /// Makes the scenario's environment current and sets its classroom's initial and current state
    /// to the scenario's classroom state.
    /// </summary>
    public static void SetEnvironment(GameState gameState)
    {
        // A load that failed hands in no game state and leaves the environment as it was.
        if (gameState == null) return;
        // EnvironmentId is used as a list index, so an id outside CachedEnvironments throws
        // ArgumentOutOfRangeException.
        var environment = CachedEnvironments[gameState.Scenario.EnvironmentId];
        environment.Classroom.InitialState = gameState.Scenario.ClassroomState;
        environment.Classroom.CurrentState = gameState.Scenario.ClassroomState;
        InterLevelData.ScenarioEnvironment = environment;
    }

    /// <summary>
    /// Gets the scenario list for one tier, from the server in online mode or from the bundled
    /// scenarioInfos resource otherwise. The filtered list is passed to the callback and also
    /// yielded as the coroutine's last value.
    /// </summary>
    public static IEnumerator LoadScenarioList(string prevScenarioName, string gameTier, Action<ScenarioInfos> callback = null)
    {
        IEnumerator scenarioListCoroutine = null;
        ScenarioInfos _scenarioInfos = null;

        // Only entries whose Type equals gameTier exactly are kept, in both branches.
        if (InterLevelData.AppConfig.OnlineMode)
        {
            var wwwScn = ApiManager.GetScenarioList();
            yield return wwwScn;

            if (string.IsNullOrEmpty(wwwScn.error))
            {
                // The server reply is a JSON array that LitJson maps into ScenarioInfo objects.
                var scnInfos = JsonMapper.ToObject<List<ScenarioInfo>>(wwwScn.text);

                _scenarioInfos = new ScenarioInfos
                {
                    ScenarioInfoList = scnInfos.Where(x => x.Type == gameTier).ToList()
                };

                scenarioListCoroutine = CreateScenarioList(_scenarioInfos.ScenarioInfoList, prevScenarioName, (scnInfo, root, defScnName) =>
                {
                    CoroutineStarter.StartCoroutine(FetchScenario(root, scnInfo, defScnName));
                });
            }
            else
            {
                // A failed download sends the player back to the main menu, and the callback below
                // still runs with null.
                Debug.LogError("Error fetching scenario list : [" + wwwScn.error + "]");
                KarmaNetwork.LoadLevel("MainMenuScene");
            }
        }
        else
        {
            // Directory.GetDirectories throws if the StreamingAssets Scenarios folder is missing.
            string dir = InterLevelData.StreamingAssetsPath + "/Scenarios/";
            List<string> scenarioDirs = new List<string>(Directory.GetDirectories(dir));

            Debug.Log("Fetching scenarios from local...");

            // The offline list comes from the Resources asset, not from the StreamingAssets XML
            // file.
            _scenarioInfos = ReadScenarioInfos();

            // When the list cannot be read, the coroutine ends here and the callback is not
            // called.
            if (_scenarioInfos == null) yield break;

            List<ScenarioInfo> allScenarioInfos = _scenarioInfos.ScenarioInfoList;
            _scenarioInfos = new ScenarioInfos
            {
                ScenarioInfoList = allScenarioInfos.Where(x => x.Type == gameTier).ToList()
            };

            scenarioListCoroutine = CreateScenarioList(_scenarioInfos.ScenarioInfoList, prevScenarioName, (scnInfo, root, defScnName) =>
            {
                string localScnDir = string.Empty;
                if (GetScenario(scnInfo.ScenarioId.ToString()) == null)
                {
                    localScnDir = scenarioDirs.Find(x => x.Split('/').Last() == scnInfo.ScenarioId.ToString());
                    if (localScnDir == null)
                    {
                        Debug.LogError("Couldn't find scenario file with id : " + scnInfo.ScenarioId);
                        return;
                    }
                }
            });
        }

        // The callback runs before the final yield, so callers get the list even when they do not
        // read the coroutine's value.
        if (callback != null) callback(_scenarioInfos);

        yield return _scenarioInfos;
    }

    /// <summary>
    /// Deserializes the bundled "Scenarios/scenarioInfos" text asset with XmlSerializer, logging
    /// when the result is not a ScenarioInfos.
    /// </summary>
    static ScenarioInfos ReadScenarioInfos()
    {
        ScenarioInfos res;

        var scenarioFile = Resources.Load<TextAsset>("Scenarios/scenarioInfos");
        var sr = new StringReader(scenarioFile.text);

        // XmlSerializer maps only public members of ScenarioInfos, so the XML element names must
        // match them.
        var serializer = new XmlSerializer(typeof(ScenarioInfos));
        res = serializer.Deserialize(sr) as ScenarioInfos;

        if (res == null)
            Debug.LogError("Error reading meta scenario file");

        return res;
    }

    /// <summary>
    /// Copies the StreamingAssets scenarioInfos.xml to path by deserializing and reserializing it.
    /// The copy therefore holds only what ScenarioInfos maps.
    /// </summary>
    private static void WriteScenarioFile(string path)
    {
        ScenarioInfos readObj;
        string src = InterLevelData.StreamingAssetsPath + "/Scenarios/scenarioInfos.xml";

        using (FileStream fs = new FileStream(src, FileMode.Open, FileAccess.Read))
        {
            var serializer = new XmlSerializer(typeof(ScenarioInfos));
            readObj = serializer.Deserialize(fs) as ScenarioInfos;
        }

        using (StreamWriter writer = new StreamWriter(path))
        {
            var serializer = new XmlSerializer(typeof(ScenarioInfos));
            serializer.Serialize(writer, readObj);
        }
    }

    /// <summary>
    /// Refreshes a scenario's local gameState.xml from the server when the server lists a newer
    /// version. Only scenarios that are not cached and already have a local file are checked.
    /// </summary>
    private static IEnumerator FetchScenario(Transform scenarioContainer, ScenarioInfo scnInfo, string defaultScenarioName)
    {
        string scnDir = string.Empty;
        // The cache lookup uses the scenario id as the name.
        GameState cachedGs = GetScenario(scnInfo.ScenarioId.ToString());
        if (cachedGs == null)
        {
            scnDir = InterLevelData.StreamingAssetsPath + "/Scenarios/" + scnInfo.ScenarioId + "/gameState.xml";

            // A scenario with no local file is never downloaded here.
            if (!File.Exists(scnDir)) yield break;

            XmlDocument doc = new XmlDocument();
            // With no resolver, the XmlDocument does not fetch external DTDs or entities while
            // loading the file.
            doc.XmlResolver = null;
            doc.Load(scnDir);
            // Versions are compared part by part as numbers, so an online "10" replaces a local "9".
            string localVersion = doc.GetElementsByTagName("Scenario")[0].Attributes["Version"].Value;
            string onlineVersion = scnInfo.Version;

            // A negative result means the local copy is older. Equal or newer local versions leave
            // the file untouched.
            int versionComparison = CompareVersions(localVersion, onlineVersion);
            if (versionComparison < 0)
            {
                var wwwScn = ApiManager.CallXml(scnInfo.ScenarioId);
                yield return wwwScn;

                if (string.IsNullOrEmpty(wwwScn.error))
                {
                    var resultData = JsonMapper.ToObject(wwwScn.text);
                    // The reply is JSON whose "Xml" field holds the whole scenario document, which
                    // overwrites the local file. A state already in PathToScenario for this path
                    // keeps being returned by LoadScenario.
                    File.WriteAllText(scnDir, resultData["Xml"].GetString());
                }
                else
                {
                    Debug.LogWarning(string.Format("An error occured while fetching scenario with id :[{0}] - error :[{1}]", scnInfo.ScenarioId, wwwScn.error));
                }

            }
        }
    }

    /// <summary>
    /// The method below will be resposible for filling the level progress for the user
    /// </summary>
    public static IEnumerator GetUserProgress(UserInfo info, Action callback = null)
    {
        // Initialize web request
        WWW wwwProgress = null;
        // The reply body is read without checking wwwProgress.error.
        wwwProgress = ApiManager.GetUserProgress(info.Id);
        yield return wwwProgress;

        // Result contains the JSON file for level progress
        JsonData jsonProgress = JsonMapper.ToObject(wwwProgress.text);

        // The reply is serialized back to a JSON string so LitJson can map it into the typed
        // LevelInfos class.
        LevelInfos infos = JsonMapper.ToObject<LevelInfos>(jsonProgress.ToJson());

        //Sets the level info
        InterLevelData.AppConfig.LevelInfos = infos;

        if (callback != null)
            callback();
    }

    /// <summary>
    /// Turns each subfolder of path into a "Custom" scenario entry named after the folder, with
    /// version "1.0". Returns null when the folder is missing or has no subfolders.
    /// </summary>
    public static ScenarioInfos GetCustomScenarioInfos(string path)
    {
        if (!Directory.Exists(path)) return null;

        List<string> scenarioDirs = new List<string>(Directory.GetDirectories(path));

        if (scenarioDirs.Count == 0) return null;

        var infos = new ScenarioInfos();
        infos.ScenarioInfoList = new List<ScenarioInfo>(scenarioDirs.Count);
        // Ids count up from this base in the order Directory.GetDirectories returns the folders.
        // The same folder can get a different id if that order changes.
        int baseId = 82074;
        for (int i = 0; i < scenarioDirs.Count; ++i)
        {
            var scnInfo = new ScenarioInfo();
            scnInfo.Name = Path.GetFileName(scenarioDirs[i]);
            scnInfo.ScenarioId = baseId++;
            scnInfo.Type = "Custom";
            scnInfo.Version = "1.0";
            infos.ScenarioInfoList.Add(scnInfo);
        }

        return infos;
    }

    /// <summary>
    /// Walks the scenarios group by Type, pausing a random 0.05 to 0.1 seconds per scenario kept.
    /// For tiers other than Tutorial, it then scans the custom scenario folder.
    /// </summary>
    private static IEnumerator CreateScenarioList(IEnumerable<ScenarioInfo> scnInfos, string prevScnName, Action<ScenarioInfo, Transform, string> perInfoAction)
    {
        if (scnInfos == null) yield break;

        string defaultScenarioName = "";

        // The group key with spaces removed must name a StringId member, e.g. "Game Tier" becomes
        // "GameTier".
        foreach (var group in scnInfos.GroupBy(x => x.Type))
        {
            StringId strId = Util.GetEnum<StringId>(group.Key.Replace(" ", string.Empty));

            foreach (ScenarioInfo scenarioInfo in group)
            {
                // With English as the UI language, only the scenario with id 1014 is kept, and
                // every other scenario is skipped without a pause.
                if (InterLevelData.AppConfig.UiConfig.Language == LanguageType.English && scenarioInfo.ScenarioId != 1014)
                {
                    continue;
                }

                // The random pause spreads the per-scenario work over several frames.
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
            }
        }

        // A custom scenario's path is left empty when a state of that name is already cached.
        if (InterLevelData.GameTier != "Tutorial")
        {
            string customScenarioPath = InterLevelData.StreamingAssetsPath + "/Scenarios/Custom/";
            var infos = GetCustomScenarioInfos(customScenarioPath);
            if (infos != null && infos.ScenarioInfoList.Count > 0)
            {
                for (int i = 0; i < infos.ScenarioInfoList.Count; ++i)
                {
                    var scnInfo = infos.ScenarioInfoList[i];
                    string scenarioDirectory = GetScenario(scnInfo.Name) != null ? string.Empty : customScenarioPath + scnInfo.Name + "/gameState.xml";
                }
            }
        }
    }

    private static string GetDefaultScenarioName(string prevScenarioName)
    {
        return "";
    }

    private static void CreateScenarioEntry(Transform scenarioContainer, string gamestatePath, string defaultScenarioName, ScenarioInfo scenarioInfo, bool isCustomScenario)
    {
    }

    /// <summary>
    /// Lightweight header stored at the front of each report file, so a list of reports can show
    /// user and date without parsing the full report.
    /// </summary>
    [Serializable]
    public class ReportSummary
    {
        /// <summary>
        /// LitJson builds ReportSummary instances through this parameterless constructor when
        /// LoadReportSummary reads a file.
        /// </summary>
        public ReportSummary()
        {
        }

        public ReportSummary(EndGameReport report)
        {
            this.Username = report.Username;
            this.Date = report.Date;
        }

        public string Username { get; set; }

        public string Date { get; set; }
    }

    /// <summary>
    /// Writes the report file as a 10-digit zero-padded summary length, the summary JSON, then the
    /// full report JSON with type hints. Returns false if serialization or writing throws. Example:
    /// a 28-character summary gives the prefix "0000000028".
    /// </summary>
    public static bool SaveReport(EndGameReport report, string path)
    {
        // Creating the directory happens outside the try block, so failures here propagate to the
        // caller instead of returning false.
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        var summary = new ReportSummary(report);
        string summaryText = JsonMapper.ToJson(summary);

        try
        {
            StringBuilder json = new StringBuilder();
            JsonWriter writer = new JsonWriter(json);
            writer.TypeHinting = true;
            JsonMapper.ToJson(report, writer);

            // Type hinting records runtime types in the report JSON, so LoadReport must also read
            // with TypeHinting enabled.
            File.WriteAllText(path, summaryText.Length.ToString("D10") + summaryText + json);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns null when the file is missing, the 10-digit prefix does not parse, or the text is
    /// too short to hold anything past the summary. Otherwise it parses only the part after the
    /// prefix and summary.
    /// </summary>
    public static EndGameReport LoadReport(string path)
    {
        if (!File.Exists(path))
            return null;

        // The prefix is the summary's length, and it is used to skip over the summary.
        int reportLength = GetReportLength(path);
        if (reportLength < 0)
        {
            Debug.LogWarning("Invalid report");
            return null;
        }

        string text = File.ReadAllText(path);
        // Example: prefix 28 means the report JSON starts at index 38. The file is rejected unless
        // its text length is above 39.
        if (reportLength + 10 >= text.Length - 1)
        {
            Debug.LogWarning("Invalid report");
            return null;
        }
        // Substring starts right after the prefix and summary, so only the full report JSON is
        // parsed.
        var jsonReader = new JsonReader(text.Substring(reportLength + 10)) { TypeHinting = true };
        return JsonMapper.ToObject<EndGameReport>(jsonReader);
    }

    /// <summary>
    /// Reads only the prefix and the summary JSON, without loading the rest of the report file.
    /// </summary>
    public static ReportSummary LoadReportSummary(string path)
    {
        if (!File.Exists(path))
            return null;

        int reportLength = GetReportLength(path);
        if (reportLength < 0)
        {
            Debug.LogWarning("Invalid report");
            return null;
        }

        // The buffer is sized for the summary. Its first 10 slots are filled by the prefix read
        // and then overwritten.
        char[] arr = new char[reportLength];
        using (var sr = File.OpenText(path))
        {
            // Read is not guaranteed to fill all 10 chars. ReadBlock below keeps reading until
            // reportLength chars are read or the file ends.
            sr.Read(arr, 0, 10); // skip first 10 unnecessary chars
            if (sr.ReadBlock(arr, 0, reportLength) < reportLength)
            {
                Debug.LogWarning("Invalid report");
                return null;
            }
            sr.Close();
        }

        return JsonMapper.ToObject<ReportSummary>(new string(arr));
    }

    /// <summary>
    /// Reads the first 10 bytes and parses them as a decimal number. Returns -1 when the file
    /// cannot be read or the bytes are not a number.
    /// </summary>
    private static int GetReportLength(string path)
    {
        byte[] arr = new byte[10];
        try
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                fs.Read(arr, 0, arr.Length);
                fs.Close();
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return -1;
        }
        int reportLength;
        // The prefix holds only ASCII digits, so each byte decodes to one character and the 10
        // bytes match the 10 characters SaveReport wrote.
        if (!Int32.TryParse(Encoding.UTF8.GetString(arr), out reportLength))
            reportLength = -1;

        return reportLength;
    }


    #endregion //Handle scenario load
}
