/*
 * Holds the Id of an ambient setting, saved as an XML attribute; OtherEnvironmentItem carries it
 * as its Ambient element.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Ambient.xml file serialization class
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Ambient : BaseModel
    {
        [XmlAttribute]
        public int Id { get; set; }
    }
}
