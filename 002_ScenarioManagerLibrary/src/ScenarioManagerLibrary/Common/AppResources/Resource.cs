using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.Common.AppResources
{
    /// <summary>
    /// Resources of a board or tablet app, kept in GameState by app name. GetResourceNames lists
    /// the files (images, audio) that the scenario loads for it.
    /// </summary>
    [XmlInclude(typeof(DrawingAppResources))]
    [XmlInclude(typeof(FileBrowserAppResources))]
    [XmlInclude(typeof(ImageGalleryAppResources))]
    [XmlInclude(typeof(ImageGalleryToStudentAppResources))]
    [XmlInclude(typeof(InternetBrowserAppResources))]
    [XmlInclude(typeof(BoardOperatingSystemAppResources))]
    [XmlInclude(typeof(TabletOperatingSystemAppResources))]
    [XmlInclude(typeof(StudentTabletsAppResources))]
    [XmlInclude(typeof(AudioSourceResource))]
    public class Resource
    {
        public virtual IEnumerable<string> GetResourceNames()
        {
            return Enumerable.Empty<string>();
        }
    }

    public class DrawingAppResources : Resource
    {
    }

    public class InternetBrowserAppResources : Resource
    {
    }

    public class StudentTabletsAppResources : Resource
    {
    }

    /// <summary>
    /// Audio clips by file name.
    /// </summary>
    public class AudioSourceResource : Resource
    {
        public List<string> Clips { get; set; }

        public AudioSourceResource()
        {
            Clips = new List<string>();
        }

        public override IEnumerable<string> GetResourceNames()
        {
            return Clips;
        }
    }

    /// <summary>
    /// An app shown on an operating-system home screen: AppType is the app class's full type name,
    /// Icon an image file name.
    /// </summary>
    public class AppItem
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string AppType { get; set; }
        [XmlAttribute]
        public string Icon { get; set; }
    }

    public class ImageItem
    {
        [XmlAttribute]
        public string Name { get; set; }
        /// <summary>
        /// The image file name.
        /// </summary>
        [XmlAttribute]
        public string Image { get; set; }
    }

    public class FolderItem
    {
        [XmlAttribute]
        public string Name { get; set; }
        public List<ImageItem> Images { get; set; }

        public FolderItem()
        {
            Images = new List<ImageItem>();
        }
    }

    /// <summary>
    /// The resources of an operating-system app: the apps on its home screen, whose icons it loads.
    /// </summary>
    public class AppListResources : Resource
    {
        public List<AppItem> Apps { get; set; }

        public AppListResources()
        {
            Apps = new List<AppItem>();
        }

        public override IEnumerable<string> GetResourceNames()
        {
            return Apps.Select(x => x.Icon);
        }
    }

    public class BoardOperatingSystemAppResources : AppListResources
    {
    }

    public class TabletOperatingSystemAppResources : AppListResources
    {
    }

    /// <summary>
    /// The resources of an app that shows folders of images, whose images it loads.
    /// </summary>
    public class FolderResources : Resource
    {
        public List<FolderItem> Folders { get; set; }

        public FolderResources()
        {
            Folders = new List<FolderItem>();
        }

        public override IEnumerable<string> GetResourceNames()
        {
            return Folders.SelectMany(x => x.Images).Select(x => x.Image);
        }
    }

    public class FileBrowserAppResources : FolderResources
    {
    }

    public class ImageGalleryAppResources : FolderResources
    {
    }

    public class ImageGalleryToStudentAppResources : FolderResources
    {
    }
}
