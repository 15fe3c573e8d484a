using System;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [Serializable]
    public enum SeverityLevel
    {
        None,
        Low,
        Medium,
        High,
        Extreme,
        /// <summary>
        /// Wrong sits after Extreme, so ordered comparisons must exclude it.
        /// </summary>
        Wrong, // it means a wrong technology, not a severity type
        VeryLow
    }
}
