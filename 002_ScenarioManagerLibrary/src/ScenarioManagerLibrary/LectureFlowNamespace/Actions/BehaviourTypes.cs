/*
 * Behaviour categories, with None at 0 as the default for unset fields.
 */
using System;

namespace ScenarioManagerLibrary.LectureFlowNamespace.Actions
{
    [Serializable]
    public enum BehaviourTypes
    {
        None,
        Minor,
        Serious,
        Chronic,
        HiTech,
        State
    }
}
