namespace Plugins.Scripts.UI.Mobile
{
    /// <summary>
    /// Pages of the mobile menu that MenuNavigator slides between. None (-1) names no page, so
    /// MenuNavigator falls back to the current page's Next or Prev.
    /// </summary>
    public enum MenuType
    {
        None = -1,
        MainMenu2,
        Intro,
        Players,
        Scenarios,
        Plan,
        LessonPlan,
        LessonFlow,
        ReadyToPlay,
        Reports,
    }
}
