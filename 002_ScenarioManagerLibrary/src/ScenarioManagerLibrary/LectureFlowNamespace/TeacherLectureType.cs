/*
 * Teacher lecture choices with None at 0; the Intro, Mid and Outro members take 1 to 10, and Joke
 * through CheckStudentTablets take 11 to 18.
 */
using System;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [Serializable]
    public enum TeacherLectureType
    {
        None,
        IntroHistory,
        IntroDailyLife,
        IntroQuestion,
        IntroNoWarmup,
        MidBook,
        MidEbook,
        MidAbstract,
        MidConcrete,
        OutroHomework,
        OutroQuiz,
        Joke,
        DailyLife,
        Content,
        PastEvents,
        Practice,
        ShowImageOnBoard,
        SendImage,
        CheckStudentTablets
    }
}
