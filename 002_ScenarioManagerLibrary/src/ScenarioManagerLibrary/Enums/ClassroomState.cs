/*
 * Lists classroom seating layouts as serializable values; Standart, value 0, is the default.
 */
using System;

namespace ScenarioManagerLibrary.Enums
{
    [Serializable]
    public enum ClassroomState
    {
        Standart,
        StudyGroup,
        UShape,
        OShape,
        FourCorners,
        NoTwoCorners,
        TwoLayers
    }
}
