using Assets.Scripts.UI.Mid.Tablet;

namespace Assets.Scripts.Managers.BoardApps
{
    using Assets.Scripts.Managers.TabletApps;

    /// <summary>
    /// Arguments of Focus Application
    /// </summary>
    public class FocusApplicationArgs
    {

        /// <summary>
        /// Initializes a new instance of the FocusApplicationArgs class.
        /// </summary>
        public FocusApplicationArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FocusApplicationArgs class.
        /// </summary>
        /// <param name="c">Application to be focused</param>
        /// <param name="o">Parameters</param>
        public FocusApplicationArgs(GadgetApplication c, object o = null)
        {
            // The parameters default to null, and Focus passes none.
            Application = c;
            Parameters = o;
        }

        /// <summary>
        /// Gets or sets FocusApplication Parameters
        /// </summary>
        public GadgetApplication Application { get; set; }

        /// <summary>
        /// Gets or sets parameters of Application
        /// </summary>
        public object Parameters { get; set; }
    }

    /// <summary>
    /// Base for smart board apps, adding the focus event that SmartBoard uses to bring an app to
    /// the front.
    /// </summary>
    public class SmartBoardApplication : BoardApplication
    {
        /// <summary>
        /// Initializes a new instance of the SmartBoardApplication class.
        /// </summary>
        public SmartBoardApplication()
        {
        }
        /// <summary>
        /// Quits an application
        /// </summary>
        /// <param name="view">View</param>
        public void ForceQuit(BoardAppView view)
        {
            // Raises the quit event with this app and its view; the list itself is updated only by
            // whoever handles the event.
            this.QuitApplication(new QuitApplicationArgs(this, view));
        }

        /// <summary>
        /// Refocus the application
        /// </summary>
        public void Focus()
        {
            this.FocusApplication(new FocusApplicationArgs(this));
        }

        /// <summary>
        /// Focus Application Event Handler
        /// </summary>
        public event FocusApplicationHandler OnFocusApplication;

        /// <summary>
        /// Handles Focus Application
        /// </summary>
        /// <param name="e">Focus parameters</param>
        protected  void FocusApplication(FocusApplicationArgs e)
        {
            var handler = this.OnFocusApplication;

            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
