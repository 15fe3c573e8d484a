/*
 * Names lecture activities in declared order from 0 to 7; the Intro, During and Outro prefixes
 * match the LectureSectionType member names.
 */
using System;

namespace ScenarioManagerLibrary.Enums
{
    [Serializable]
    public enum LectureActivityType
    {
        IntroHistory,
        IntroConnectionToDailyLife,
        IntroIntriguingQuestion,
        DuringGroupWConcreteMaterial,
        DuringGroupWAbstractMaterial,
        DuringUseTablet,
        DuringUseBook,
        OutroTakeQuiz
    }
}
