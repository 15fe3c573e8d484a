/*
 * Describes the campus by a name and by the name of its visual. ScenarioEnvironment.SetVisuals
 * later matches VisualName against the Visuals catalogue and stores the result in Visual, which is
 * left out of the XML.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using ScenarioManagerLibrary.VisualsNamespace;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Campus xml file serialization class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Campus : BaseModel
    {
        private string _name;
        private CampusVisual _visual;

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            // Only Name passes its property name to Changed; VisualName and Visual change without
            // notifying.
            set
            {
                _name = value;
                Changed("Name");
            }
        }

        [XmlAttribute]
        public string VisualName { get; set; }

        [XmlIgnore]
        public CampusVisual Visual
        {
            get
            {
                return _visual;
            }
            set
            {
                _visual = value;
            }
        }
    }
}
