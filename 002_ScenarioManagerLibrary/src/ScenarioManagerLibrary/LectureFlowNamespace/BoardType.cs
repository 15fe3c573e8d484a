/*
 * Two board kinds; SmartBoard is 0 and so the default value.
 */
using System;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [Serializable]
    public enum BoardType
    {
        SmartBoard,
        BlackBoard
    }
}
