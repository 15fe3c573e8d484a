namespace Assets.Scripts.Managers.BoardApps
{
    using Assets.Scripts.Managers.TabletApps;
    using ScenarioManagerLibrary;

    /// <summary>
    /// Base Application Controller of Board Applications
    /// </summary>
    public class BoardApplication : GadgetApplication
    {
        /// <summary>
        /// Initializes a new instance of the BoardApplication class.
        /// </summary>
        public BoardApplication()
        {
        }
    }
}
