namespace Assets.Scripts.Managers.TabletApps
{
    using Assets.Scripts.Managers.BoardApps;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// A class for managing apps on the blackboard
    /// </summary>
    public class BlackBoard : INotifyPropertyChanged
	{
		/// <summary>
		/// A private list holding the apps
		/// </summary>
		private readonly List<BlackBoardApplication> _appList;

		/// <summary>
		/// A constructor for the BlackBoard
		/// </summary>
		public BlackBoard()
		{
			_appList = new List<BlackBoardApplication>();
		}

		/// <summary>
		/// A method to get a list of all apps on the blackboard
		/// </summary>
		/// <returns>A list of all the apps</returns>
		public List<BlackBoardApplication> Apps()
		{
			// Returns the live list, so callers changing it bypass the PropertyChanged notice.
			return _appList;
		}

		/// <summary>
		/// A method to see if the black board contains an app
		/// </summary>
		/// <param name="s">The name of the app you want to look for</param>
		/// <returns>True if the apps are there</returns>
		public bool Contains(string s)
		{
			// Matches on the runtime type's short name, not on any app title, so two apps of the
			// same class match the same string.
			return _appList.Any(x => x.GetType().Name == s);
		}

		/// <summary>
		/// Loads an app onto the blackboard
		/// </summary>
		/// <param name="app">The app you are loading</param>
		public void LoadApp(BlackBoardApplication app)
		{
			_appList.Add(app);
			Changed("BlackBoard");
		}

		/// <summary>
		/// A method to close an app on the black board
		/// </summary>
		/// <param name="args">The arguements required for the quit application handler</param>
		public void CloseApp(QuitApplicationArgs args)
		{
			// The app is removed before quit listeners run, so they already see it gone from the
			// list.
			_appList.Remove((BlackBoardApplication)args.Application);
			QuitApplication(args);
			Changed("BlackBoard");
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void Changed(string propertName)
		{
			// No event is raised when nobody has subscribed.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertName));
			}
		}

		public event QuitApplicationHandler OnQuitApplication; //Knowing that an app is being quitted 
		protected void QuitApplication(QuitApplicationArgs e)
		{

			if (OnQuitApplication != null)
			{
				OnQuitApplication(this, e);
			}
		}
	}
}
