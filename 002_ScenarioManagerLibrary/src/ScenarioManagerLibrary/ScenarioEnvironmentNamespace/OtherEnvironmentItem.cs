/*
 * Wraps an Ambient setting, saved as a child XML element.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Other enviromental items xml file serialization class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class OtherEnvironmentItem : BaseModel
    {
        [XmlElement]
        public Ambient Ambient { get; set; }

        public override string ToString()
        {
            return "OtherEnvironmentItem";
        }
    }
}
