namespace Assets.Scripts.Managers.BoardApps
{
    using ScenarioManagerLibrary.Common.AppResources;
    using ScenarioManagerLibrary.LectureFlowNamespace;

    /// <summary>
    /// Smart board drawing app (view: BlackBoardAppView). It keeps the layout of the drawing the
    /// current mission waits for.
    /// </summary>
    public class DrawingApp : SmartBoardApplication
    {
        /// <summary>
        /// Initializes a new instance of the DrawingApp class; the arguments are not used.
        /// </summary>
        public DrawingApp(IActionFactory af, object parameters, Resource r)
        {
        }

        /// <summary>
        /// Gets the drawing the current mission waits for, set by SetDrawingLayout
        /// </summary>
        public TeacherWaitForDrawing DrawingLayout { get; private set; }

        public void SetDrawingLayout(TeacherWaitForDrawing drawing)
        {
            DrawingLayout = drawing;
        }
    }
}
