/*
 * Holds three whole-number averages for concentration, enjoyment and knowledge. Because none
 * carries an XML attribute, XmlSerializer writes each as a child element.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// TeacherParams serialization class
    /// Provide functionality for TeacherParams comparison
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherParams
    {
        /// <summary>
        /// Nothing limits these values; each can be any int.
        /// </summary>
        public int ConcentrationAvg { get; set; }
        public int EnjoymentAvg { get; set; }
        public int KnowledgeAvg { get; set; }
    }
}
