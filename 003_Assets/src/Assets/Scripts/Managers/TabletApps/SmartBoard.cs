namespace Assets.Scripts.Managers.TabletApps
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Assets.Scripts.Managers.BoardApps;

    /// <summary>
    /// Smart Board Model
    /// </summary>
    public class SmartBoard : INotifyPropertyChanged
    {
        /// <summary>
        /// App List
        /// </summary>
        private List<SmartBoardApplication> _appList;

        /// <summary>
        /// Initializes a new instance of the SmartBoard class.
        /// </summary>
        public SmartBoard()
        {
            // Index 0 of this list is treated as the front app; focusing an app moves it there.
            _appList = new List<SmartBoardApplication>();
        }

        /// <summary>
        /// Gets loaded Applications
        /// </summary>
        /// <returns>List Smart Board Applications</returns>
        public List<SmartBoardApplication> Apps()
        {
            // The live list is returned, so callers that change it bypass the change notification.
            return _appList;
        }

        /// <summary>
        /// Checks if SmartBoard Contains an application
        /// </summary>
        /// <param name="s">Name of App</param>
        /// <returns>True or false</returns>
        public bool Contains(string s)
        {
            // The match is on the short class name, so a wrapped app is found as
            // SmartBoardAppWrapper, not by the name of the app inside it.
            return _appList.Any(x => x.GetType().Name == s);
        }

        /// <summary>
        /// Loads an App
        /// </summary>
        /// <param name="app">App to be loaded</param>
        public void LoadApp(SmartBoardApplication app)
        {
            // An app loaded twice appears twice, and each load adds another focus handler.
            _appList.Add(app);

            // The handler is never removed, so a closed app that is later focused is inserted into
            // the list again.
            app.OnFocusApplication += (s, e) =>
            {
                // Remove first so the app is not listed twice; after this, index 0 is the focused
                // app.
                _appList.Remove((SmartBoardApplication)e.Application);
                _appList.Insert(0, (SmartBoardApplication) e.Application);
            };

            Changed("SmartBoard");
        }

        /// <summary>
        /// Closes an app
        /// </summary>
        /// <param name="args">App to be closed</param>
        public void CloseApp(QuitApplicationArgs args)
        {
            // Remove before raising the quit event so listeners already see the app gone; if the
            // app is not in the list nothing is removed, but the event and the change notice still
            // fire.
            _appList.Remove((SmartBoardApplication)args.Application);
            QuitApplication(args);
            Changed("SmartBoard");
        }

        /// <summary>
        /// Property Changed Handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Changed Delegation
        /// </summary>
        /// <param name="propertName">Name of property</param>
        protected void Changed(string propertName)
        {
            var handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertName));
            }
        }

        /// <summary>
        /// Quit Application Event Handler
        /// </summary>
        public event QuitApplicationHandler OnQuitApplication;

        /// <summary>
        /// Quit Application
        /// </summary>
        /// <param name="e">Quit parameters</param>
        protected  void QuitApplication(QuitApplicationArgs e)
        {
            var handler = this.OnQuitApplication;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raised for lesson steps that move the tutorial cursor onto a named object; the callback
        /// is for the listener to report when the move is done.
        /// </summary>
        public event TutorialCursorMoveHandler OnTutorialCursorMove;

        public void TutorialCursorMove(string name, Action callback)
        {
            var handler = OnTutorialCursorMove;

            if (handler != null)
            {
                // With no listener the callback is never invoked, so the step that waits on it
                // does not get its success signal.
                handler(name, callback);
            }
        }
    }
}
