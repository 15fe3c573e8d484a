/*
 * Marks a flow line's status; Default is 0, so an unset field starts there.
 */
using System;

namespace ScenarioManagerLibrary.Enums
{
    [Serializable]
    public enum FlowLineStatusType
    {
        Default,
        Started,
        Finished
    }
}
