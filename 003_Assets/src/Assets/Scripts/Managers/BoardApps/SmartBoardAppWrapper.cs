/*
 * Window frame that is itself a board app; it holds another app together with the view that draws
 * the frame.
 */
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;
namespace Assets.Scripts.Managers.BoardApps
{
    public class SmartBoardAppWrapper : SmartBoardApplication
    {
        public  SmartBoardAppWrapper()
        {
        }

        public SmartBoardApplication Application { get; set; }
        public BoardAppWrapperView View { get; set; }

        /// <summary>
        /// Must be called before View or Application is used. The header shows the wrapped app's
        /// class name, for example ImageViewerApp.
        /// </summary>
        public void Init(BoardAppWrapperView view, SmartBoardApplication app)
        {
            View = view;
            Application = app;
            View.SetHeader(Application.GetType().Name);
        }
    }
}
