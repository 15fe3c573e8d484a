using System.Collections.Generic;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Fires when every action prototype has been matched in an avatar's history; with
    /// PrototypeFieldsCheck a match must equal the prototype, otherwise its type is enough.
    /// </summary>
    public class PrototypeTrigger : KarmaTrigger
    {
        public List<BaseAction> ActionPrototypes { get; set; }

        [Editor]
        public bool PrototypeFieldsCheck { get; set; }

        [Editor]
        public bool TrigsAtStart { get; set; }

        public PrototypeTrigger()
        {
            ActionPrototypes = new List<BaseAction>();
        }
    }
}
