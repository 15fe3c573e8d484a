/*
 * Describes the teachers' room by a name and a visual name. The visual itself is resolved later by
 * ScenarioEnvironment.SetVisuals and left out of saved XML.
 */
using System.Xml.Serialization;
using ScenarioManagerLibrary.VisualsNamespace;
using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// TeachersRoom xml file serialization class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeachersRoom : BaseModel
    {
        private string _name;
        private TeachersRoomVisual _visual;

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // Only Name notifies through Changed; VisualName and Visual simply store their
                // values.
                Changed("Name");
            }
        }

        [XmlAttribute]
        public string VisualName { get; set; }

       [XmlIgnore]
        public TeachersRoomVisual Visual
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

        public override string ToString()
        {
            // Returns a fixed label rather than the Name value.
            return "Teachers Room";
        }

    }
}
