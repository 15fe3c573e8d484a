using System.Xml.Serialization;

namespace ScenarioManagerLibrary.AISettingsNamespace.Reasoner
{
    /// <summary>
    /// The data a reasoner judges by.
    /// </summary>
    [XmlInclude(typeof(SimpleReasonerData))]
    public abstract class BaseReasonerData
    {
    }
}
