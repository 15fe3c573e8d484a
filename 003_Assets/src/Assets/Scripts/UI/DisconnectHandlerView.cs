using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.UI
{
    /// <summary>
    /// Tells the user that the connection to the game server was lost, and why.
    /// </summary>
    public static class DisconnectHandlerView
    {
        public static void Show(string cause)
        {
            KarmaUtils.ShowPopup(Localizer.Instance.GetString(StringId.ConnectionLost), cause, Localizer.Instance.GetString(StringId.Ok));
        }
    }
}
