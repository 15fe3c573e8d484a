/*
 * Tutorial switch with Enable at 0, so Enable is the default.
 */
using System;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [Serializable]
    public enum TutorialToggleType
    {
        Enable,
        Disable
    }
}
