using System.Xml.Serialization;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public interface ITechAction
    {
        /// <summary>
        /// Use this for loading steps and checkstep materials
        /// Every technology has a image(button).
        /// This functions return the button's image name.
        /// </summary>
        [XmlIgnore]
        string ImageName { get; set; }
    }
}
