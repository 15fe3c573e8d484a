/*
 * Board app that reads and writes the smart board resolution kept in the shared environment
 * properties; nothing is stored in the app itself.
 */
using Assets.Scripts.Managers.TabletApps;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.Common.AppResources;
using ScenarioManagerLibrary.Enums;

namespace Assets.Scripts.Managers.BoardApps
{
    public class ScreenResolutionApp : SmartBoardApplication
    {
        public ScreenResolutionApp(IActionFactory af, object parameters, Resource r)
        {
        }

        public ScreenResolution Resolution
        {
            get
            {
                // The property is stored as an int and cast to ScreenResolution; a stored number
                // with no matching enum member still casts without error.
                return (ScreenResolution)InterLevelData.UnityGameState.EnvironmentProps.GetProperty(EnvironmentProperties.EnvironmentVariables.SmartBoardResolution);
            }
            set
            {
                // Writes the enum's int value straight to the environment properties, so every
                // other reader of SmartBoardResolution sees the change.
                InterLevelData.UnityGameState.EnvironmentProps.UpdateProperties(
                                EnvironmentProperties.EnvironmentVariables.SmartBoardResolution, (int)value);
            }
        }
    }
}
