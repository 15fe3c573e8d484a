/*
 * Teacher closing step for giving a quiz. It only supplies a TeacherOutroQuiz action with a
 * 10-second duration and its localized label, and leaves all runtime behaviour to
 * TeacherLectureExecutable.
 */
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Actions.Interfaces;

namespace Assets.Scripts.Actions
{
    public class TeacherOutroQuizExecutable : TeacherLectureExecutable, IInterfaceUpdater, ILecture
    {
        public TeacherOutroQuizExecutable() : base()
        {
            this.Action = new TeacherOutroQuiz() { Text = "<< making quiz >>" };
            this.Duration = 10.0f;
        }

        public override string ToString() { return Localizer.Instance.GetString(StringId.TEACH_GIVE_QUIZ); }
    }
}
