/*
 * Startup scene. Start fixes the language and sends UnityDebugger output to Unity's Debug calls,
 * then resolves the streaming assets path. It deserializes AppConfig.xml, forces offline,
 * non-isolated settings and optionally spawns a persistent Kinect controller. It then loads AI
 * reasoner data and remote config, and fills the scenario manager and environment caches. All of
 * this lives in static InterLevelData for later scenes. LoadNext then plays an intro video that a
 * click can stop, fetches local user data and progress, and only then loads MobileMenuScene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

using Assets.Scripts;
using Assets.Scripts.Managers;

using LitJson;

using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;

public class Loader : MonoBehaviour
{
    private void Start()
    {

        // Set before Localizer.Initialize runs, so Turkish is the language in effect while
        // resources load below.
        Localizer.Instance.CurrentLanguage = LanguageType.Turkish;
        var title = (Localizer.Instance.CurrentLanguage != LanguageType.Turkish) ? "SimInClass" : "Sınıfta";



        UnityDebugger.DebuggerGateway_Log     = UnityEngine.Debug.Log;
        UnityDebugger.DebuggerGateway_Warning = UnityEngine.Debug.LogWarning;
        UnityDebugger.DebuggerGateway_Error   = UnityEngine.Debug.LogError;
        UnityDebugger.DebuggerGateway_Exception = UnityEngine.Debug.LogException;

        // Clears Unity's asset bundle cache on every launch.
        Caching.CleanCache();

    // Keeps the device screen from sleeping.
    Screen.sleepTimeout = SleepTimeout.NeverSleep;
        UnityEngine.Debug.Log("Extracting resources...");

        // Times the read of MobileStreamingAssets.Path, which the log reports as extraction; every
        // later file path is built from the stored value.
        var sw = Stopwatch.StartNew();
        InterLevelData.StreamingAssetsPath = MobileStreamingAssets.Path;
        UnityEngine.Debug.Log("Resources extracted in " + sw.ElapsedMilliseconds + "ms");

        // load application configuration
        var serializer = new XmlSerializer(typeof(ApplicationConfig));
        // Read synchronously. A missing or malformed file throws here, and then nothing after it
        // in Start runs, including LoadNext.
        var appConfig = (ApplicationConfig)serializer.Deserialize(new StringReader(File.ReadAllText(Path.Combine(InterLevelData.StreamingAssetsPath, "AppConfig.xml"))));

       // Any localization failure is swallowed, so startup continues with the localizer as it
       // stands.
       try
        {
            Localizer.Instance.Initialize(InterLevelData.StreamingAssetsPath + "/Localization/Translations/", appConfig.UiConfig.Language);
        }
        catch (System.Exception)
        {
        }

        // These two settings are overridden whatever AppConfig.xml contains.
        appConfig.IsolatedEnvironment = false;
        appConfig.OnlineMode = false;
        InterLevelData.AppConfig = appConfig;

        if (appConfig.KinectMode)
        {
            // DontDestroyOnLoad keeps the Kinect controller alive across later scene loads.
            DontDestroyOnLoad(Instantiate(KarmaResources.Load<GameObject>(PrefabType.KinectController)));
        }

        KarmaCursor.Set(KarmaCursorMode.Normal);

        // init aiManager statically
        var reasonerDataPath = Path.Combine(InterLevelData.StreamingAssetsPath, appConfig.GameConfig.AIConfPath + "/SimpleReasonerData.txt");
        // Reads StreamingAssets/<AIConfPath>/SimpleReasonerData.txt into AiManager's static data.
        AiManager.SimpleReasonerData.ReadConfFile(File.ReadAllText(reasonerDataPath));

        global::Assets.Plugins.Scripts.RemoteConfig.Init();

        // Runs synchronously before the coroutine, so environments are cached before any menu
        // loads.
        InitScenarioManager();

        StartCoroutine(LoadNext());

    }

    private IEnumerator LoadNext()
    {
        // Waits one frame before touching the video.
        yield return null;
        // wait the video is finished
        var videoPlayer = GetComponent<VideoPlayer>();

        if (videoPlayer != null)
        {
            videoPlayer.Prepare();
            videoPlayer.Stop();
            videoPlayer.Play();
        }

        yield return null;

        // With no VideoPlayer the loop is skipped; otherwise a left click stops playback and ends
        // the wait.
        while (videoPlayer != null && videoPlayer.isPlaying)
        {
            yield return null;

            if (Input.GetMouseButtonDown(0))
            {
                videoPlayer.Stop();
            }
        }



        // Blocks the coroutine until the request finishes, then maps the response text to UserInfo
        // with LitJson.
        WWW www = ApiManager.GetExternalUserData("local");
        yield return www;
        InterLevelData.AppConfig.UserInfo = JsonMapper.ToObject<UserInfo>(www.text);

        // The menu scene loads only from the callback, after user progress is fetched.
        StartCoroutine(KarmaUtils.GetUserProgress(InterLevelData.AppConfig.UserInfo, () =>
        {
            SceneManager.LoadScene("MobileMenuScene");
        }));
    }

    private void InitScenarioManager()
    {
        InterLevelData.ScenarioManager = new ScenarioManager();

        string pref = System.Enum.GetName(typeof(PrefabType), PrefabType.WebBuildModels);
        var lang = Localizer.Instance.CurrentLanguage.ToString();
        // Loads the WebBuildModels text asset for the current language into the scenario manager.
        InterLevelData.ScenarioManager.LoadAssetsByStr(
            KarmaResources.Load<TextAsset>(PrefabType.WebBuildModels, lang).text);

        // Caches decoded icons by name, so environments sharing an icon decode it once. A failed
        // load is stored as null and not retried.
        var loadedCachedIcons = new Dictionary<string, Texture2D>();
        // Environment files are read from StreamingAssets/Environments/<language>.
        var environmentsPath = Path.Combine(InterLevelData.StreamingAssetsPath, "Environments");
        environmentsPath = Path.Combine(environmentsPath, lang);
        if (Directory.Exists(environmentsPath))
        {
            var filePaths = Directory.GetFiles(environmentsPath, "*.xml");
            // Directory order differs between systems; the scenarios name environments by position.
            System.Array.Sort(filePaths, System.StringComparer.Ordinal);

            for (int i = 0; i < filePaths.Length; i++)
            {
                try
                {
                    // A file that fails with InvalidOperationException or XmlException is logged
                    // and skipped. Other exception types stop the loop.
                    var environment = InterLevelData.ScenarioManager.LoadScenarioEnvironment(filePaths[i]);
                    KarmaUtils.CachedEnvironments.Add(environment);

                    Texture2D icon = null;
                    if (!loadedCachedIcons.TryGetValue(environment.IconName, out icon))
                    {
                        try
                        {
                            // 2x2 is only a starting size; LoadImage resizes the texture to the
                            // image, and the true argument makes it non-readable afterwards.
                            var tex = new Texture2D(2, 2, TextureFormat.RGB24, false);
                            tex.LoadImage(File.ReadAllBytes(Path.Combine(environmentsPath, environment.IconName)), true);

                            loadedCachedIcons.Add(environment.IconName, tex);
                            icon = tex;
                        }
                        catch (System.Exception ex)
                        {
                            UnityEngine.Debug.LogException(ex);

                            loadedCachedIcons.Add(environment.IconName, null);
                        }
                    }

                    // An environment whose icon failed to load is still cached, paired with a null
                    // icon.
                    KarmaUtils.CachedEnvironmentIcons.Add(environment, icon);
                }
                catch (System.InvalidOperationException ex)
                {
                    UnityEngine.Debug.LogException(ex);

                    if (ex.InnerException != null)
                    {
                        UnityEngine.Debug.LogException(ex.InnerException);
                    }
                }
                catch (XmlException ex)
                {
                    UnityEngine.Debug.LogException(ex);
                }
            }

            // The default environment is the first cached one whose school is not named Tutorial,
            // or null if there is none.
            InterLevelData.ScenarioEnvironment = KarmaUtils.CachedEnvironments.FirstOrDefault(env => env.School.Name != "Tutorial");
        }
        else
        {
            UnityEngine.Debug.LogError("Environments (classrooms) folder does not exist!");
        }
    }


    /// <summary>
    /// Looks up the window titled "Sinifta" and renames it through user32, so this works only on
    /// Windows.
    /// </summary>
    private void ChangeTitle(string title)
    {

        System.IntPtr handle = FindWindow(null, "Sinifta");
        SetWindowText(handle, title);
    }
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern bool SetWindowText(System.IntPtr hwn, string lpString);
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern System.IntPtr FindWindow(string className, string windowName);
}
