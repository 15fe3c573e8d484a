/*
 * Mirrors the image gallery app over its own resources, but pressing an image button fires a
 * TeacherSendImage action. Its TargetId of -2 makes TabletManager.FireEvent create the action with
 * every NPC avatar as a recipient.
 */
using System.Collections.Generic;
using System.Linq;
using ScenarioManagerLibrary.Common.AppResources;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Managers.TabletApps
{
    public class ImageGalleryToStudentApp: TabletApplication
    {
        ImageGalleryToStudentAppResources _resources;

        public List<GadgetButton> Images;

        public ImageGalleryToStudentApp(IActionFactory af, ImageGalleryToStudentAppResources r)
        {
            _resources = r;
            Images = new List<GadgetButton>();
        }

        /// <summary>
        /// Folder buttons carry a null action, so only image buttons raise events.
        /// </summary>
        public IEnumerable<GadgetButton> GetFolderButtons()
        {
            return _resources.Folders.Select(x => new GadgetButton(x.Name, x.Name, () => true, null));
        }

        public IEnumerable<GadgetButton> GetFolderContent(int current)
        {
            return _resources.Folders[current].Images.Select(x => new GadgetButton(x.Name, x.Name, () => true, () =>
            {
                FireEvent(new FireEventArgs() { Action = new TeacherSendImage { ImageName = x.Image, TargetId = -2 } });
            }));
        }

    }    
}
