/*
 * Loads the scenarios for the current game tier and turns each one into an entry under gridLayout.
 * In online mode it fetches the list as JSON and runs one FetchScenario coroutine per scenario,
 * which refreshes the local gameState.xml when that file's version is older. In offline mode it
 * reads an XML index from Resources and matches the entries to folders. Both paths feed
 * CreateScenarioList, which adds the Scenarios/Custom folders unless the tier is Tutorial and then
 * sets scenariosLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Assets.Scripts;
using Assets.Scripts.Managers;
using LitJson;

using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using ScenarioManagerLibrary.Common;
using Localizer = ScenarioManagerLibrary.LocalizationNamespace.Localizer;


public class ScenarioSelect : MonoBehaviour
{
    public GameObject gridLayout;
    private string _gameTier;
    private ScenarioInfos _scenarioInfos;
    /// <summary>
    /// Set to true only at the end of CreateScenarioList, after every grouped and custom entry has
    /// been handed on.
    /// </summary>
    private bool scenariosLoaded;

    public StagesView _viewList;
    private void Awake()
	{
        if (!_viewList)
        {
            _viewList = GetComponent<StagesView>();
        }
        
        StartCoroutine(LoadScenarioList(InterLevelData.FinishedScenarioName, InterLevelData.GameTier));
	}

    // Update is called once per frame
    private void Update ()
    {
      
    }

    /// <summary>
    /// The chosen inner coroutine is stored and run at the end; if the offline index cannot be
    /// read, the method stops without building anything.
    /// </summary>
    IEnumerator LoadScenarioList(string prevScenarioName, string gameTier)
    {
        _gameTier = gameTier;
        IEnumerator scenarioListCoroutine = null;

        if (InterLevelData.AppConfig.OnlineMode)
        {
            scenarioListCoroutine = LoadScenarioListOnline(prevScenarioName, gameTier);
        }
        else
        {
            // Folder paths are kept so entries can be matched by their last path segment; for
            // example, '.../Scenarios/7' matches ScenarioId 7.
            var scenarioDirs = new List<string>(Directory.GetDirectories(MobileStreamingAssets.Path + "/Scenarios/"));

            Debug.Log("Fetching scenarios from local...");

            _scenarioInfos = ReadScenarioInfos();
            if (_scenarioInfos == null)
                yield break;

			// Only entries whose Type equals the tier are kept, so the grouping below yields at
			// most one group.
			_scenarioInfos = new ScenarioInfos()
			{
				ScenarioInfoList = _scenarioInfos.ScenarioInfoList.Where(x => x.Type == gameTier).ToList()
			};

            _viewList.CreateLevelButtons(_scenarioInfos, gridLayout);
          
			scenarioListCoroutine = CreateScenarioList(_scenarioInfos.ScenarioInfoList, prevScenarioName, (scnInfo, root, defScnName) =>
			{
				string scnStatePath = string.Empty;

				// A scenario already returned by KarmaUtils.GetScenario needs no folder. Otherwise
				// a folder named after its id must exist, or the entry is skipped with an error.
				if (KarmaUtils.GetScenario (scnInfo.ScenarioId.ToString ()) == null)
				{
					scnStatePath = scenarioDirs.Find(x => x.Split('/').Last() == scnInfo.ScenarioId.ToString());
					if (scnStatePath == null)
					{
						Debug.LogError("Couldn't find scenario file with id : " + scnInfo.ScenarioId);
						return;
					}
				}
                CreateScenarioEntry(root, scnStatePath + "/gameState.xml", defScnName, scnInfo, false);
			});
        }
        
        yield return StartCoroutine(scenarioListCoroutine);
    }


    /// <summary>
    /// Runs perInfoAction once per scenario and pauses 0.05–0.1 s between them, so entries appear
    /// over several frames. It returns at once for a null list.
    /// </summary>
    IEnumerator CreateScenarioList(IEnumerable<ScenarioInfo> scnInfos, string prevScnName, Action<ScenarioInfo, Transform, string> perInfoAction)
    {
        if (scnInfos == null)
            yield break;

        string defaultScenarioName = GetDefaultScenarioName(prevScnName);

        foreach (var scnGrp in scnInfos.GroupBy(x => x.Type))
        {
            // The group's Type, with spaces removed, names the StringId of its header; for
            // example, 'Tier Two' becomes 'TierTwo'.
            var strId = Util.GetEnum<StringId>(scnGrp.Key.Replace(" ", string.Empty));
            var root = CreateScenarioRoot(Localizer.Instance.GetString(strId));
            foreach (var scnInfo in scnGrp)
            {
                // When Sinhala is the UI language, every scenario except id 1014 is skipped.
                if (InterLevelData.AppConfig.UiConfig.Language == LanguageType.Sinhala && scnInfo.ScenarioId != 1014)
                {
                    continue;
                }

                perInfoAction(scnInfo, root.transform, defaultScenarioName);

                yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.1f));
            }
        }
       
        if (InterLevelData.GameTier != "Tutorial")
        {
            var pathCustomScenarios = InterLevelData.StreamingAssetsPath + "/Scenarios/" + "Custom" + "/";

            var customScenarioInfos = GetCustomScenarioInfos(pathCustomScenarios);
            if (customScenarioInfos != null && customScenarioInfos.ScenarioInfoList.Count > 0)
            {
                var rootCustom = CreateScenarioRoot(Localizer.Instance.GetString(StringId.HeaderCustomScenario)).transform;

                for (int i = 0; i < customScenarioInfos.ScenarioInfoList.Count; i++)
                {
                    var scnInfo = customScenarioInfos.ScenarioInfoList[i];
                    // A custom scenario already known to KarmaUtils gets no file path; the others
                    // point at gameState.xml in their own folder.
                    var pathGameState = (KarmaUtils.GetScenario(scnInfo.Name) != null) ? string.Empty : pathCustomScenarios + scnInfo.Name + "/gameState.xml";

                    CreateScenarioEntry(rootCustom, pathGameState, defaultScenarioName, scnInfo, true);
                }
            }
        }

        scenariosLoaded = true;
    }

    
    /// <summary>
    /// Creates a scenario entry out of a gameState and an scenInfo object
    /// </summary>
    /// <param name="scenarioContainer"></param>
    /// <param name="gamestatePath"></param>
    /// <param name="defaultScenarioName"></param>
    /// <param name="scenarioInfo"></param>
    /// <param name="isCustomScenario"></param>
    private void CreateScenarioEntry(Transform scenarioContainer, string gamestatePath, string defaultScenarioName, ScenarioInfo scenarioInfo, bool isCustomScenario)
    {
    }

    /// <summary>
    /// Returns null when the folder is missing or has no subfolders. Otherwise it returns one
    /// ScenarioInfo per subfolder, named after it, typed Custom and given version 1.0.
    /// </summary>
    private ScenarioInfos GetCustomScenarioInfos(string path)
    {
        if (!Directory.Exists(path))
            return null;

        var scenarioDirs = new List<string>(Directory.GetDirectories(path));

        if (scenarioDirs.Count == 0)
            return null;

        var scenarioInfos = new ScenarioInfos();
        scenarioInfos.ScenarioInfoList = new List<ScenarioInfo>(scenarioDirs.Count);

        // scenarioId must be > 0
        int id = 82074;
        // Ids are handed out consecutively from the starting value, so the third folder gets that
        // value plus 2; the order follows Directory.GetDirectories.
        for (int i = 0; i < scenarioDirs.Count; i++)
        {
            var csi = new ScenarioInfo();
            csi.Name = Path.GetFileName(scenarioDirs[i]);
            csi.ScenarioId = id++;
            csi.Type = "Custom";
            csi.Version = "1.0";

            scenarioInfos.ScenarioInfoList.Add(csi);
        }

        return scenarioInfos;
    }

   
    /// <summary>
    /// Every group shares gridLayout as its container; the title is not used.
    /// </summary>
    private GameObject CreateScenarioRoot(string title)
    {
        GameObject scenarioContainer = null;
        scenarioContainer = gridLayout;
        return scenarioContainer;
    }


    /// <summary>
    /// Deserializes the ScenarioInfos index from the Resources text asset at
    /// Scenarios/scenarioInfos. A result that is not a ScenarioInfos logs an error and comes back
    /// as null.
    /// </summary>
    private ScenarioInfos ReadScenarioInfos()
    {
        Debug.LogError("Readasddsa");
        ScenarioInfos scenarioInfos;

       var txt = Resources.Load<TextAsset>("Scenarios/scenarioInfos");

        var reader = new StringReader(txt.text);

        scenarioInfos = new XmlSerializer(typeof (ScenarioInfos)).Deserialize(reader) as ScenarioInfos;
        if (scenarioInfos == null)
        {
            Debug.LogError("Error reading meta scenario file");
        }

        return scenarioInfos;
    }

    private string GetDefaultScenarioName(string prevScenarioName)
    {
       return string.Empty;
    }


    /// <summary>
    /// Waits for the scenario list request. On success it keeps the entries matching the tier and
    /// runs CreateScenarioList with a FetchScenario per scenario; on failure it logs the error and
    /// returns to the main menu.
    /// </summary>
    IEnumerator LoadScenarioListOnline(string prevScenarioName, string gameTier)
    {
        IEnumerator scenarioListCoroutine = null;

        WWW wwwScn = ApiManager.GetScenarioList();

        yield return wwwScn;
        if (string.IsNullOrEmpty(wwwScn.error))
        {
            var scenarios = JsonMapper.ToObject<List<ScenarioInfo>>(wwwScn.text);
            _scenarioInfos = new ScenarioInfos()
            {
                ScenarioInfoList = scenarios.Where(x => x.Type == gameTier).ToList()
            };
           
            scenarioListCoroutine = CreateScenarioList(_scenarioInfos.ScenarioInfoList, prevScenarioName, (scnInfo, root, defScnName) =>
            {
                // Each fetch runs as its own coroutine and is not awaited, so entries can be
                // created in any order and scenariosLoaded may be set before they finish.
                StartCoroutine(FetchScenario(root, scnInfo, defScnName));
            });
        }
        else
        {
            Debug.LogError("Error fetching scenario list : [" + wwwScn.error + "]");

            KarmaNetwork.LoadLevel("MainMenuScene");
        }
        yield return scenarioListCoroutine;
    }


    /// <summary>
    /// A cached scenario gets its entry at once, without a path. Otherwise the local gameState.xml
    /// must exist or no entry is made, and the file is refreshed from the server when its version
    /// is older.
    /// </summary>
    private IEnumerator FetchScenario(Transform scenarioContainer, ScenarioInfo scnInfo, string defaultScenarioName)
    {
        var scnDir = string.Empty;

        // Check existance of the gamestate with the same 
        var cachedGs = KarmaUtils.GetScenario(scnInfo.ScenarioId.ToString());
        if (cachedGs == null)
        {
            // 3) Check existance or version change of local file
            var filePath = InterLevelData.StreamingAssetsPath + "/Scenarios/" + scnInfo.ScenarioId + "/gameState.xml";

            scnDir = filePath;

            if (!File.Exists(filePath))
                yield break;
			
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            var node = doc.GetElementsByTagName("Scenario")[0];
            // The Version attribute of the first Scenario element is the local version; for
            // example, local '1.2' against online '1.10' compares lower and triggers a download.
            string localCompoundVersion = node.Attributes["Version"].Value;
            string onlineVersion = scnInfo.Version;

            int versionComparison = KarmaUtils.CompareVersions(localCompoundVersion, onlineVersion);
			// Versions are compared segment by segment as numbers. The file is downloaded
			// again only when the local version sorts before the online one.
			if (versionComparison < 0)
            {
                // Call nuxeo for new scenario and save
				var wwwScn = ApiManager.CallXml(scnInfo.ScenarioId);
				
                yield return wwwScn;
                if (string.IsNullOrEmpty(wwwScn.error))
                {
                    JsonData json = JsonMapper.ToObject(wwwScn.text);
                    // The response is JSON whose Xml field holds the full file text, which
                    // overwrites the local copy.
                    File.WriteAllText(filePath, json["Xml"].GetString());
                }
                else
                {
                    // On failure the older local file stays and is still listed.
                    Debug.LogWarning(string.Format("An error occured while fetching scenario with id :[{0}] - error :[{1}]", scnInfo.ScenarioId, wwwScn.error));
                }
            }
        }

        // Unlike the offline path, scnDir here is already the full gameState.xml path.
        CreateScenarioEntry(scenarioContainer, scnDir, defaultScenarioName, scnInfo, false);
    }
}
