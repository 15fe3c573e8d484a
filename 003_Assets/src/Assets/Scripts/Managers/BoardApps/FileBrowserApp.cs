/*
 * Turns the board's folder resources into a two-level browser: GetFolderButtons yields one button
 * per folder, and GetFolderContent yields one button per image in a chosen folder. Pressing an
 * image button raises a show-image event, which the board manager turns into a teacher action.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Managers.TabletApps;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.Common.AppResources;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Managers.BoardApps
{
    public class FileBrowserApp : SmartBoardApplication
    {
        /// <summary>
        /// Folder and image data. The buttons are built lazily by Select, so each enumeration
        /// creates new buttons.
        /// </summary>
        private readonly FileBrowserAppResources _resources;

        public FileBrowserApp(IActionFactory af, object parameters, FileBrowserAppResources r)
        {
            _resources = r;
        }
        /// <summary>
        /// Gets the folder buttons for view
        /// </summary>
        /// <returns>Folder Buttons</returns>
        public IEnumerable<GadgetButton> GetFolderButtons()
        {
            // The folder name serves as both id and label. The enable check always returns true
            // and no action is attached, so pressing a folder button does nothing by itself.
            return _resources.Folders.Select(x => new GadgetButton(x.Name, x.Name, () => true, null));
        }

        /// <summary>
        /// Gets Folder Content
        /// </summary>
        /// <param name="current">Current Folder Index</param>
        /// <returns>Content of current Folder</returns>
        public IEnumerable<GadgetButton> GetFolderContent(int current)
        {
            // current is used directly as an index into Folders and must be within its range. Each
            // image button captures its own entry x, so its action shows that entry's Image while
            // Name is only the label.
            return _resources.Folders[current].Images.Select(x =>
                new GadgetButton(x.Name, x.Name, () => true, () =>
                    FireEvent(new FireEventArgs() { Action = new TeacherShowImageOnBoard() { ImageName = x.Image } })));
        }
    }
}
