/*
 * Builds the scenario selection list for a setup tab and turns a click on an entry into the chosen
 * GameState. Init starts LoadScenarioList, which reads scenario metadata from an online API or
 * from a per-language scenarioInfos.xml and keeps only entries whose Type matches the game tier.
 * It then runs CreateScenarioList, which groups the entries under titled roots with one button
 * each and, outside the Tutorial tier, appends custom scenarios found on disk. A click loads or
 * reuses a cached GameState, stores it in InterLevelData.EditorGameState, refreshes highlighting
 * and the description view, then raises GameStateChanged. _scenarioButtons is the shared registry
 * that creation adds to, destruction removes from, and OnTabOpened and OnGameStateChanged walk.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Assets.Scripts;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Managers;
using System.Linq;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Raised with true when the selected scenario came from the custom scenarios folder.
/// </summary>
public delegate void GameStateChangedEventHandler(bool isCustomScenario);

public class ScenarioSelectionTab : SetupTab
{
    // States
    private readonly List<SetupScenarioButton> _scenarioButtons = new List<SetupScenarioButton>();
    /// <summary>
    /// Set only once a scenario's GameState has actually been applied; IsCompleted reports it.
    /// </summary>
    private bool _defaultScenarioSelected;

    private ScenarioInfos _scenarioInfos;
    public GameObject InfoBoxTutorial;
    public Button InfoButtonTutorial;
    public GameObject ScenarioButtonHolder;
    public GameObject ScenarioViewHolder;
    /// <summary>
    /// Assigned at the start of LoadScenarioList, which runs synchronously up to its first yield
    /// inside Init, so it is set once Init returns.
    /// </summary>
    private string _gameTier;
    /// <summary>
    /// Becomes true at the end of CreateScenarioList; OnTabOpened uses it to choose the description
    /// text.
    /// </summary>
    private bool scenariosLoaded = false;

    public void Init(string prevSenarioName, string gameTier)
    {
        // Hierarchy paths are fixed; if the prefab layout differs, Find returns null and reading
        // .gameObject throws.
        ScenarioButtonHolder = transform.Find("anim/left/wrapper/Scroll View/Viewport/Content").gameObject;
        ScenarioViewHolder = transform.Find("anim/right").gameObject;
        // Runs as a coroutine so network waits and staggered button creation are spread over
        // frames.
        StartCoroutine(LoadScenarioList(prevSenarioName, gameTier));
    }

    public override void Start()
    {
        base.Start();

        InfoButtonTutorial.onClick.AddListener(OnInfoButtonTutorialClicked);
    }

    public override bool IsCompleted()
    {
        return _defaultScenarioSelected;
    }

    public override void OnTabOpened()
    {
        base.OnTabOpened();

        // Before loading finishes, the SCENTEXT string is shown, and afterwards SCENWAITTEXT;
        // CreateScenarioList also switches it if the tab is open when loading completes.
        if(!scenariosLoaded){
            TabDescriptionText.text = Localizer.Instance.GetString(StringId.SCENTEXT);
        }
        else {TabDescriptionText.text = Localizer.Instance.GetString(StringId.SCENWAITTEXT);}

        // Played state is re-read from PlayerPrefs every time the tab opens, and any loader left
        // visible is cleared.
        foreach (var scenarioButton in _scenarioButtons)
        {
            SetScenarioPlayedState(scenarioButton);
            scenarioButton.LoadingState = false;
        }
        
    }

    private string GetDefaultScenarioName(string prevScenarioName)
    {
        return string.Empty;
    }

    /// <summary>
    /// Serializes the state with XmlSerializer into an in-memory stream and returns its bytes; null
    /// input gives null.
    /// </summary>
    private byte[] ObjectToByteArray(GameState state)
    {
        if (state == null)
            return null;

        var serializer = new XmlSerializer(typeof(GameState));
        using (var ms = new MemoryStream())
        {
            serializer.Serialize(ms, state);
            return ms.ToArray();
        }
    }

    public ScenarioInfos ScenarioInfos
    {
        get { return _scenarioInfos; }
    }

    public override void OnInfoButton1Click()
    {
        // In the Tutorial tier, the first info button toggles the tutorial info box instead of the
        // base behaviour.
        if (_gameTier.Equals("Tutorial"))
            InfoBoxTutorial.SetActive(!InfoBoxTutorial.activeSelf);
        else
            base.OnInfoButton1Click();
    }

    public void OnInfoButtonTutorialClicked()
    {
        InfoBoxTutorial.SetActive(!InfoBoxTutorial.activeSelf);
    }

    /// <summary>
    /// Creates a group header under the scroll content; scenario buttons are later parented under
    /// its "holder" child.
    /// </summary>
    private GameObject CreateScenarioRoot(string title)
    {
        var root =
            Object.Instantiate(
                KarmaResources.Load<GameObject>(PrefabType.SetupScenarioRoot),
                ScenarioButtonHolder.transform);
        root.transform.Find("background/Title").GetComponent<Text>().text = title;
        return root;
    }

    private SetupScenarioButton CreateScenarioButton(ScenarioInfo info, Transform root, bool isCustomScenario, int index)
    {
        var scenarioButton =
            Object.Instantiate(
                KarmaResources.Load<GameObject>(PrefabType.SetupScenarioButton),
                root.Find("holder"));
		// Built-in scenarios use the numeric id as the button's name, while custom ones use their
		// folder name.
		if (!isCustomScenario)
        {
            scenarioButton.GetComponent<SetupScenarioButton>().Init(info, info.ScenarioId.ToString(), index);
        }
        else
        {
            scenarioButton.GetComponent<SetupScenarioButton>().Init(info, info.Name, index);
        }
        // Scale is reset after parenting so the layout holder's scale doesn't distort the button.
        scenarioButton.transform.localScale = Vector3.one;
        // Every button is tracked so played-state refresh and selection highlighting reach it.
        _scenarioButtons.Add(scenarioButton.GetComponent<SetupScenarioButton>());
        return scenarioButton.GetComponent<SetupScenarioButton>();
    }

    private void DestroyScenarioButton(SetupScenarioButton scenarioButton)
    {
        _scenarioButtons.Remove(scenarioButton);
        Object.Destroy(scenarioButton.gameObject);
    }

    private void SetScenarioPlayedState(SetupScenarioButton button)
    {
        // The PlayerPrefs key is the id as text; -1 means never stored, and the value goes
        // straight to the Animator.
        var playedState = PlayerPrefs.GetInt(button.ScenarioId.ToString(), -1);
        button.SetScenarioPlayed(playedState);
    }

    /// <summary>
    /// Linear search returning the first button with that id, or null.
    /// </summary>
    public SetupScenarioButton GetScenarioButton(int scenarioId)
    {
        foreach (var scnBtn in _scenarioButtons)
        {
            if (scnBtn.ScenarioId == scenarioId)
                return scnBtn;
        }
        return null;
    }

    IEnumerator LoadScenarioList(string prevScenarioName, string gameTier)
    {
        // Clearing only drops references; button objects already in the hierarchy are not
        // destroyed here.
        _scenarioButtons.Clear();
        _gameTier = gameTier;

        IEnumerator scenarioListCoroutine = null;
        if (InterLevelData.AppConfig.OnlineMode)
        {
            var wwwScn = ApiManager.GetScenarioList();
            yield return wwwScn;
            if (string.IsNullOrEmpty(wwwScn.error))
            {
                var infos = JsonMapper.ToObject<List<ScenarioInfo>>(wwwScn.text);
                // Keeps only entries of the current tier; for example, tier "Tutorial" keeps only
                // infos whose Type is "Tutorial", so the later GroupBy yields a single group.
                _scenarioInfos = new ScenarioInfos { ScenarioInfoList = infos.Where(x => x.Type == gameTier).ToList() };
                // Each entry starts its own FetchScenario coroutine, so buttons can appear in
                // completion order rather than list order, and they all get index -1.
                scenarioListCoroutine = CreateScenarioList(_scenarioInfos.ScenarioInfoList, prevScenarioName,
                    (scnInfo, root, defScnName, index) => StartCoroutine(FetchScenario(root, scnInfo, defScnName)));
            }
            else
            {
                Debug.LogError("Error fetching scenario list : [" + wwwScn.error + "]");
                // error before fetching scenario list, terminate the scene
                KarmaNetwork.LoadLevel("MainMenuScene");
            }
        }
        else
        {
            var lang = Localizer.Instance.CurrentLanguage;
            var langName = Enum.GetName(typeof(LanguageType), lang);
            // Subfolders under the language folder are named by scenario id and hold each
            // gameState.xml.
            var scenarioDirPath = InterLevelData.StreamingAssetsPath + "/Scenarios/" + langName + "/";
            var scenarioDirs = new List<string>(Directory.GetDirectories(scenarioDirPath));
            
            Debug.Log("Fetching scenarios from local...");
            _scenarioInfos = ReadScenarioInfos();
            // With no metadata, loading ends with no buttons, and scenariosLoaded stays false.
            if (_scenarioInfos == null)
                yield break;
            var infos = _scenarioInfos.ScenarioInfoList;
            foreach(var info in infos){
                Debug.Log(info.Level);
            }
            _scenarioInfos = new ScenarioInfos { ScenarioInfoList = infos.Where(x => x.Type == gameTier).ToList() };
            scenarioListCoroutine = CreateScenarioList(_scenarioInfos.ScenarioInfoList, prevScenarioName,
                (scnInfo, root, defScnName, index) =>
                {
                    var scenarioDirectory = string.Empty;

                    if (KarmaUtils.GetScenario(scnInfo.ScenarioId.ToString()) == null)
                    {
                        // Matches the last '/'-separated path segment against the id; for example,
                        // ".../Scenarios/<language>/12" matches id 12.
                        scenarioDirectory = scenarioDirs.Find(x => x.Split('/').Last() == scnInfo.ScenarioId.ToString());

                        if (scenarioDirectory != null)
                        {
                            CreateScenarioEntry(root, scenarioDirectory + "/gameState.xml", defScnName, scnInfo, false,
                                index);
                        }
                        else
                        {
                            Debug.LogError("Couldn't find scenario file with id : " + scnInfo.ScenarioId);
                        }
                    }
                    else
                    {
                        // For a cached scenario the directory stays empty; the click handler
                        // checks the cache before it uses the path.
                        CreateScenarioEntry(root, scenarioDirectory + "/gameState.xml", defScnName, scnInfo, false, index);
                    }
                });
        }
        // Runs whichever list builder was chosen and waits for it to finish.
        yield return StartCoroutine(scenarioListCoroutine);
    }

    IEnumerator CreateScenarioList(IEnumerable<ScenarioInfo> scnInfos, string prevScnName,
        Action<ScenarioInfo, Transform, string, int> perInfoAction)
    {
        if (scnInfos == null)
            yield break;
        var defaultScenarioName = GetDefaultScenarioName(prevScnName);
        // Create Scenario root
        foreach (var grouping in scnInfos.GroupBy(x => x.Type))
        {
            // The group's Type with spaces removed is parsed as a StringId for the header; for
            // example, "Some Type" becomes "SomeType".
            var strId = Util.GetEnum<StringId>(grouping.Key.Replace(" ", string.Empty));
            var scnInfoRoot = CreateScenarioRoot(Localizer.Instance.GetString(strId));
            // Numbering restarts at 1 in each group and is shown as the button's level text.
            var index = 1;
            foreach (var scenarioInfo in grouping)
            {
                perInfoAction(scenarioInfo, scnInfoRoot.transform, defaultScenarioName, index++);
                // A random 0.05–0.1 second pause between buttons staggers their appearance.
                yield return new WaitForSeconds(UnityEngine.Random.Range(.05f, .1f));
            }
        }

        // This checks InterLevelData.GameTier, not the gameTier argument given to
        // LoadScenarioList.
        if (InterLevelData.GameTier != "Tutorial")
        {
            var scnCustomDirPath = InterLevelData.StreamingAssetsPath + "/Scenarios/Custom/";
            ScenarioInfos customScenarios = GetCustomScenarioInfos(scnCustomDirPath);

            if (customScenarios != null && customScenarios.ScenarioInfoList.Count > 0)
            {
                // create root for custom scenarios
                var customScnRoot = CreateScenarioRoot(Localizer.Instance.GetString(StringId.CUSTOM)).transform;

                for (int i = 0; i < customScenarios.ScenarioInfoList.Count; i++)
                {
                    ScenarioInfo scnInfo = customScenarios.ScenarioInfoList[i];
                    // Cached custom scenarios get an empty path, because the click handler looks
                    // them up by Name first.
                    var scenarioDirectory = (KarmaUtils.GetScenario(scnInfo.Name) != null) ? string.Empty : scnCustomDirPath + scnInfo.Name + "/gameState.xml";
                    // Custom entries are numbered from 0, unlike grouped entries, which start at
                    // 1.
                    CreateScenarioEntry(customScnRoot, scenarioDirectory, defaultScenarioName, scnInfo, true, i);
                }
            }
        }
        scenariosLoaded = true;
        // Updates the text right away if the tab is visible; otherwise OnTabOpened picks it up
        // later.
        if (IsTabActive)
        {
            TabDescriptionText.text = Localizer.Instance.GetString(StringId.SCENWAITTEXT);
        }
    }

    private ScenarioInfos ReadScenarioInfos()
    {
        var lang = Localizer.Instance.CurrentLanguage;
        var langName = Enum.GetName(typeof(LanguageType), lang);
        var scenarioInfoPath = InterLevelData.StreamingAssetsPath + "/Scenarios/" + langName + "/scenarioInfos.xml";

        Debug.Log("Scenairo Info File Path : " + scenarioInfoPath);

        ScenarioInfos resp;
        // A missing metadata file throws here rather than producing a null result.
        using (var stream = new FileStream(scenarioInfoPath, FileMode.Open, FileAccess.Read))
        {
            var deserializer = new XmlSerializer(typeof(ScenarioInfos));
            resp = deserializer.Deserialize(stream) as ScenarioInfos;
        }

        if (resp == null)
            Debug.LogError("Error reading meta scenario file");
        return resp;
    }
    

    /// <summary>
    /// Turns every subfolder into a ScenarioInfo named after the folder with Type "Custom" and
    /// Version "1.0"; returns null when the folder is missing or empty.
    /// </summary>
    private ScenarioInfos GetCustomScenarioInfos(string path)
    {
        if (!Directory.Exists(path))
            return null;

        var scenarios = new List<string>(Directory.GetDirectories(path));

        if (scenarios.Count == 0)
            return null;

        var scenariosInfos = new ScenarioInfos();
        scenariosInfos.ScenarioInfoList = new List<ScenarioInfo>(scenarios.Count);

        // Ids are handed out in GetDirectories order counting up from this value, so the third
        // folder gets 82076.
        Int32 initialIdValue = 82074;
        for (int i = 0; i < scenarios.Count; i++)
        {
            var scenarioDirectory = scenarios[i];
            var scenarioInfo = new ScenarioInfo();
            scenarioInfo.Name = Path.GetFileName(scenarioDirectory);
            scenarioInfo.ScenarioId = initialIdValue++;
            scenarioInfo.Type = "Custom";
            scenarioInfo.Version = "1.0";
            scenariosInfos.ScenarioInfoList.Add(scenarioInfo);
        }

        return scenariosInfos;
    }

    /// <summary>
    /// For an uncached scenario, reads the local gameState.xml, replaces it with a download when
    /// its version is older than the listed one, then creates the entry; without a local file no
    /// button is made.
    /// </summary>
    IEnumerator FetchScenario(Transform scenarioContainer, ScenarioInfo scnInfo, string defaultScenarioName)
    {

        var scnDir = string.Empty;
        var cachedGs = KarmaUtils.GetScenario(scnInfo.ScenarioId.ToString());
        if (cachedGs == null)
        {
            scnDir = InterLevelData.StreamingAssetsPath + "/Scenarios/" + scnInfo.ScenarioId + "/gameState.xml";
            if (!File.Exists(scnDir))
                yield break;
            var doc = new XmlDocument();
            // A null resolver stops external DTDs and entities from being fetched while loading.
            doc.XmlResolver = null;
            doc.Load(scnDir);
            // Takes the Version attribute of the first Scenario element and throws if that element
            // or attribute is missing.
            var localVersion = doc.GetElementsByTagName("Scenario")[0].Attributes["Version"].Value;
            var onlineVersion = scnInfo.Version;

            // Compared part by part as numbers: "9.0" sorts before "10.0".
            int versionComparison = KarmaUtils.CompareVersions(localVersion, onlineVersion);

            if (versionComparison < 0)
            {
                // local version is older than the online version
                // download new scenario file
                var wwwScn = ApiManager.CallXml(scnInfo.ScenarioId);
                yield return wwwScn;
                if (string.IsNullOrEmpty(wwwScn.error))
                {
                    var scnXml = JsonMapper.ToObject(wwwScn.text);
                    // The response JSON's "Xml" field holds the whole scenario document, which
                    // overwrites the local file before the entry exists, so a later click loads
                    // the new version; on error the older file is kept.
                    File.WriteAllText(scnDir, scnXml["Xml"].GetString());
                }
                else
                {
                    Debug.LogWarning(string.Format("An error occured while fetching scenario with id :[{0}] - error :[{1}]", scnInfo.ScenarioId, wwwScn.error));
                }
            }
        }
        
        // When cached, scnDir stays empty and the click uses the cached GameState.
        CreateScenarioEntry(scenarioContainer, scnDir, defaultScenarioName, scnInfo, false, -1);
    }

    /// <summary>
    /// Creates the button and wires its click; clicks are ignored while the button shows its
    /// loading state, so a second load can't start.
    /// </summary>
    private void CreateScenarioEntry(Transform scenarioContainer, string gamestatePath, string defaultScenarioName,
        ScenarioInfo scenarioInfo, bool isCustomScenario, int index)
    {
        var scenarioButton = CreateScenarioButton(scenarioInfo, scenarioContainer, isCustomScenario, index);
        SetScenarioPlayedState(scenarioButton);
        scenarioButton.transform.Find("anim").GetComponent<Button>().onClick.AddListener
        (() =>
            {
                if (scenarioButton.LoadingState)
                    return;

                StartCoroutine(OnScenarioButtonClicked(scenarioButton, gamestatePath, defaultScenarioName, scenarioInfo, isCustomScenario));
            }
        );
    }

    IEnumerator OnScenarioButtonClicked(SetupScenarioButton button, string gamestatePath,
        string defaultScenarioName, ScenarioInfo scenarioInfo, bool isCustomScenario)
    {
        // During an active tutorial, only Level 0 scenarios respond to clicks.
        if (InterLevelData.ActiveTutorial != null && scenarioInfo.Level != 0)
            yield break;

        // Custom scenarios are cached under their folder name and others under the id string.
        GameState cachedGs;
        if (isCustomScenario)
            cachedGs = KarmaUtils.GetScenario(scenarioInfo.Name);
        else
            cachedGs = KarmaUtils.GetScenario(scenarioInfo.ScenarioId.ToString());

        bool shouldChangeGameState = true;
        if (cachedGs == null)
        {
            button.LoadingState = true;
            // The callback stores the result and records cancellation; a cancelled load that still
            // returns a GameState is kept on the button but not selected.
            yield return KarmaUtils.LoadScenarioAsync(gamestatePath, (gameState, isCancelled) =>
            {
                cachedGs = gameState;

                shouldChangeGameState = !isCancelled;
                KarmaUtils.SetEnvironment(gameState);
            });

            // A load that yields no GameState removes the button from the registry and destroys
            // it.
            if (cachedGs == null)
            {
                Debug.LogError("GameState couldn't be parsed : " + scenarioInfo.ScenarioId);
                if(button != null)
                    DestroyScenarioButton(button);
                yield break;
            }

            // The listing's Type is copied onto the GameState; for custom scenarios, the folder
            // name replaces the scenario name, matching its cache key.
            if (scenarioInfo != null)
                cachedGs.Type = scenarioInfo.Type;
            if (isCustomScenario)
                cachedGs.Scenario.Name = scenarioInfo.Name;

            if (button != null)
            {
                button.SetGameState(cachedGs);
                button.LoadingState = false;
            }
        }
        else if (button.GameState == null)
        {
            // Cached, but this button has not received the GameState yet.
            button.SetGameState(cachedGs);
        }
        
        // Selecting marks the tab complete, publishes the editor state and refreshes the UI.
        if (shouldChangeGameState)
        {
            _defaultScenarioSelected = true;
            InterLevelData.EditorGameState = cachedGs;
            OnGameStateChanged(isCustomScenario);
        }
    }
    /// <summary>
    /// Runs the main handler and then DoAfter, which also runs when the handler ends early, for
    /// example on a tutorial lock or a failed load.
    /// </summary>
    public IEnumerator OnScenarioButtonClicked(SetupScenarioButton button, string gamestatePath,
        string defaultScenarioName, ScenarioInfo scenarioInfo, bool isCustomScenario, Action DoAfter)
    {
        yield return OnScenarioButtonClicked(button, gamestatePath, defaultScenarioName, scenarioInfo, isCustomScenario);
        Debug.Log("I am Here");
        DoAfter();
    }

    public event GameStateChangedEventHandler GameStateChanged;

    //Fire Event for UI
    protected virtual void OnGameStateChanged(bool isCustomScenario)
    {
        // Compared by reference, so only the button holding the exact EditorGameState object is
        // highlighted.
        foreach (var scenarioButton in _scenarioButtons)
        {
            if (scenarioButton.GameState != InterLevelData.EditorGameState)
                scenarioButton.Deselect();
            else
                scenarioButton.Select();
        }

        //Copy scenario description
        foreach (Transform child in ScenarioViewHolder.transform)
        {
            // Destroy takes effect at the end of the frame, so old children briefly coexist with
            // the new view.
            Object.Destroy(child.gameObject);
        }

        var scenarioView =
            (GameObject)Instantiate(Resources.Load(KarmaResources.GetPath(PrefabType.SetupScenarioView)));
        var view = scenarioView.GetComponent<ScenarioView>();
        view.Init(InterLevelData.EditorGameState.Scenario.ReadableName,
            InterLevelData.EditorGameState.Scenario.Description);
        // Passing false keeps the prefab's local layout instead of its world position.
        scenarioView.transform.SetParent(ScenarioViewHolder.transform, false);

        // Subscribers are notified last, after highlighting and the description view are updated.
        if (GameStateChanged != null)
            GameStateChanged(isCustomScenario);
    }
}
