namespace Assets.Scripts.Managers.BoardApps
{
    using Assets.Scripts.Actions;
    using ScenarioManagerLibrary.Common.AppResources;

    /// <summary>
    /// Base BlackBoard app
    /// </summary>
    public class BlackBoardApp : BlackBoardApplication
	{
		/// <summary>
		/// The arguments are not used by this base app.
		/// </summary>
		public BlackBoardApp(IActionFactory af, object parameters, DrawingAppResources r)
		{
		}

		public TeacherWaitForDrawingExecutable DrawingExecutable { get; set; }

		private void Start()
		{
		}

		private void Update()
		{
		}

		public event SetDrawingHandler OnSetDrawing; //Knowing that a set drawing action is being called
		protected void SetDrawing(SetDrawingArgs e)
		{

			// Raised only when a listener is attached.
			if (OnSetDrawing != null)
			{
				OnSetDrawing(this, e);
			}
		}

	}
}
