/*
 * Describes the school by a name and by the name of its visual, which
 * ScenarioEnvironment.SetVisuals resolves into the unsaved Visual property.
 */
using System.Xml.Serialization;
using ScenarioManagerLibrary.VisualsNamespace;
using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// School xml file serialization class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class School : BaseModel
    {
        private string _name;
        private SchoolVisual _visual;

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            // Setting Name passes "Name" to Changed; VisualName and Visual do not notify.
            set { _name = value; Changed("Name"); }
        }

        [XmlAttribute]
        public string VisualName { get; set; }

        /// <summary>
        /// Visual is XmlIgnore, so only VisualName survives a save and load.
        /// </summary>
        [XmlIgnore]
        public SchoolVisual Visual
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
