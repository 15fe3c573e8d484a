using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Collections.Generic;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Question action whose question and answer lists are parallel string lists that start empty.
    /// </summary>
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
            // The clone shares both lists with the source, so editing one list changes both
            // actions.
            CorrectAnswers = other.CorrectAnswers;
            Questions = other.Questions;
        }

        public override BaseAction Clone()
        {
            return new TeacherAskQuestion(this);
        }
    }
}
