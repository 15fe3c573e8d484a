/*
 * Two serializable gender values; Male is 0 and so the default.
 */
using System;

namespace ScenarioManagerLibrary.Enums
{
    [Serializable]
    public enum GenderType
    {
        Male,
        Female
    }
}
