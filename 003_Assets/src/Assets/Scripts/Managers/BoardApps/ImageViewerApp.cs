/*
 * Board app that shows one image, named by the string passed in as parameters, and can raise the
 * show-image event for it again.
 */
using Assets.Scripts.Managers.TabletApps;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.Common.AppResources;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Managers.BoardApps
{
    public class ImageViewerApp : SmartBoardApplication
    {
        public ImageViewerApp(IActionFactory af, object parameters, Resource r)
        {
            // parameters must be a string or null, or this cast throws; BoardManager.ShowImage
            // passes the image name here.
            ImageName = (string)parameters;
        }

        public string ImageName { get; private set; }

        public void FireShowImageEvent()
        {
            FireEvent(new FireEventArgs() { Action = new TeacherShowImageOnBoard() { ImageName = ImageName } });
        }
    }
}
