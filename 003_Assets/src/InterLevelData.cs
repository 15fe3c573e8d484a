/*
 * Holds values in static fields, so they survive scene loads. Most are plain auto-properties that
 * any code can read or overwrite without checks. ActiveTutorial is the exception: its setter stops
 * and starts tutorials as the value is switched.
 */
using Assets.Scripts;

using ScenarioManagerLibrary;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

public static class InterLevelData
{
    private static TutorialBase m_activeTutorial;

    public static string FinishedScenarioName
    {
        get;
        set;
    }

    public static GameState EditorGameState
    {
        get;
        set;
    }

    public static UnityGameState UnityGameState
    {
        get;
        set;
    }

    public static ScenarioEnvironment ScenarioEnvironment
    {
        get;
        set;
    }


    public static ApplicationConfig AppConfig
    {
        get;
        set;
    }

    public static ScenarioManager ScenarioManager
    {
        get;
        set;
    }

    public static TutorialBase ActiveTutorial
    {
        get
        {
            return m_activeTutorial;
        }
        set
        {
            // Reassigning the tutorial that is already active does nothing, so it is not
            // restarted. Otherwise the old tutorial is stopped before the new one is stored and
            // started. Assigning null only stops the old one and leaves none active.
            if (value != m_activeTutorial)
            {
                if (m_activeTutorial != null)
                {
                    m_activeTutorial.Stop();
                }

                m_activeTutorial = value;

                if (m_activeTutorial != null)
                {
                    m_activeTutorial.Start();
                }
            }
        }
    }

    public static bool IsPlayer { get; set; }

    public static bool ShowGames { get; set; }

    public static int GameId { get; set; }

    public static int SessionId { get; set; }

    public static string GameTier { get; set; }

    public static bool KinectMode { get; set; }

    public static bool OculusMode { get; set; }

    public static string StreamingAssetsPath { get; set; }

    public static IExternalLoginManager ActiveExternalLoginManager { get; set; }
}
