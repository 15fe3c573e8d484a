/*
 * Turns the image gallery resources into tablet buttons: one for each folder, and for a chosen
 * folder one for each image. Pressing an image button fires a TeacherShowImageOnBoard action with
 * TargetId -1, which TabletManager.FireEvent creates with the teacher as its only avatar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScenarioManagerLibrary.Common.AppResources;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Managers.TabletApps
{
    public class ImageGalleryApp: TabletApplication
    {
        ImageGalleryAppResources _resources;

        public List<GadgetButton> Images;

        public ImageGalleryApp(IActionFactory af, ImageGalleryAppResources r)
        {
            _resources = r;
            Images = new List<GadgetButton>();
        }

        public IEnumerable<GadgetButton> GetFolderButtons()
        {
            return _resources.Folders.Select(x => new GadgetButton(x.Name, x.Name, () => true, null));
        }

        /// <summary>
        /// current is a position in Folders, not a name; each image button keeps the image entry it
        /// was built from.
        /// </summary>
        public IEnumerable<GadgetButton> GetFolderContent(int current)
        {
            return _resources.Folders[current].Images.Select(x => new GadgetButton(x.Name, x.Name, () => true, () =>
            {
                FireEvent(new FireEventArgs() { Action = new TeacherShowImageOnBoard() { ImageName = x.Image, TargetId = -1 } });
            }));
        }

    }    
}
