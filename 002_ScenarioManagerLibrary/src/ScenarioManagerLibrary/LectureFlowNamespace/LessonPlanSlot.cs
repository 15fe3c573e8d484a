/*
 * Lesson plan slots: None at 0, then ten named slots from Introduction (1) to AssessPerformance
 * (10); the underscores are part of each identifier.
 */
using System;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [Serializable]
    public enum LessonPlanSlot
    {
        None,
        Introduction,
        Learning_TeachingProcess,
        MeasurementAndEvaluation,
        GetStarted_Drill,
        Engage_Motivation,
        PresentTheContent,
        ProvideLearningGuidance,
        ElicitPerformance_Practice,
        ProvideFeedback,
        AssessPerformance
    }
}
