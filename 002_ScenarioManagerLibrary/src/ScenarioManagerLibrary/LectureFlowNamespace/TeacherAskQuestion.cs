/*
 * Defines a teacher action holding a list of questions and a list of correct answers. New
 * instances start with both lists empty, and copies duplicate them.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Collections.Generic;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherAskQuestion : TeacherAction
    {
        public List<string> Questions { get; set; }
        public List<string> CorrectAnswers { get; set; }

        public TeacherAskQuestion()
        {
            Questions = new List<string>();
            CorrectAnswers = new List<string>();
        }

        public TeacherAskQuestion(TeacherAskQuestion other)
            : base(other)
        {
            // The clone gets its own copies of both lists, so each action can be edited
            // independently.
            CorrectAnswers = other.CorrectAnswers == null ? null : new List<string>(other.CorrectAnswers);
            // A null list stays null in the copy. The strings inside are shared, which is harmless
            // because .NET strings are immutable.
            Questions = other.Questions == null ? null : new List<string>(other.Questions);
        }

        public override BaseAction Clone()
        {
            return new TeacherAskQuestion(this);
        }
    }
}
