/*
 * Defines a teacher action for penalizing with detention, with no data of its own; its default
 * constructor sets a fixed Name and a localized Text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherPenalizeWithDetention : TeacherAction
    {
        public TeacherPenalizeWithDetention()
        {
            Name = "TeacherPenalizeWithDetention action.";
            Text = Localizer.Instance.GetString(StringId.TeacherPenalizeWithDetention);

        }

        public TeacherPenalizeWithDetention(TeacherPenalizeWithDetention other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone returns a new instance made by the copy constructor, which forwards everything
            // to TeacherAction.
            return new TeacherPenalizeWithDetention(this);
        }
    }
}
