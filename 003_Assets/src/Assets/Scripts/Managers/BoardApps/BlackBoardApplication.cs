namespace Assets.Scripts.Managers.BoardApps
{
    /// <summary>
    /// Only apps of this type are cast to the black board when it loads its first app.
    /// </summary>
    public class BlackBoardApplication : BoardApplication
    {
        /// <summary>
        /// Initializes a new instance of the BlackBoardApplication class.
        /// </summary>
        public BlackBoardApplication()
        {
        }
    }
}
