/*
 * Board app that reports whether the smart board is online, as read from the shared environment
 * properties.
 */
using Assets.Scripts.Managers.TabletApps;
using ScenarioManagerLibrary.Common.AppResources;

namespace Assets.Scripts.Managers.BoardApps
{
    public class InternetBrowserApp : SmartBoardApplication
    {
        public InternetBrowserApp(IActionFactory af, object parameters, InternetBrowserAppResources r)
        {
        }

        public bool IsConnected
        {
            get
            {
                // Read again on every get, so a change to SmartBoardEthernet made elsewhere shows
                // at once; any non-zero value counts as connected.
                var result =
                    InterLevelData.UnityGameState.EnvironmentProps.GetProperty(EnvironmentProperties
                        .EnvironmentVariables.SmartBoardEthernet);

                return result != 0;
            }
        }
    }
}
