using System;
using System.Collections.Generic;

namespace ScenarioManagerLibrary.AISettingsNamespace.Reasoner
{
    /// <summary>
    /// One action of the simple reasoner's data (one line of SimpleReasonerData.txt).
    /// </summary>
    public class SimpleReasonerDataObject
    {
        /// <summary>The action's type.</summary>
        public Type Action { get; set; }
        /// <summary>The full name of the action's type.</summary>
        public string Name { get; set; }
        /// <summary>"misbehaviour" or "normal" for a student action, "deal" or "WrongDeal" for a teacher one.</summary>
        public string BehaviorType { get; set; }
        /// <summary>'s' for a student action, 't' for a teacher one.</summary>
        public char Owner { get; set; }
        public bool Enabled { get; set; }
        /// <summary>The teacher actions (full type names) that deal correctly with this action, with their feedback stars.</summary>
        public Dictionary<string, int> CorrectDealDictionary { get; set; }
        /// <summary>The TPACK codes (StringId names such as PK05) the action applies.</summary>
        public List<string> TpackList { get; set; }
    }
}
