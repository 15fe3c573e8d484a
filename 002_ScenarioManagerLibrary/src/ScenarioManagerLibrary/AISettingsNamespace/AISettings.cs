using System.Xml.Serialization;
using ScenarioManagerLibrary.AISettingsNamespace.Reasoner;

namespace ScenarioManagerLibrary.AISettingsNamespace
{
    /// <summary>
    /// A scenario's AI: the reasoner whose type each student's reasoner is made of, and its data.
    /// In XML: &lt;Reasoner xsi:type="SimpleReasoner" /&gt; &lt;ReasonerData xsi:type="SimpleReasonerData" /&gt;.
    /// </summary>
    public class AISettings
    {
        [XmlElement]
        public BaseReasoner Reasoner { get; set; }

        [XmlElement]
        public BaseReasonerData ReasonerData { get; set; }
    }
}
