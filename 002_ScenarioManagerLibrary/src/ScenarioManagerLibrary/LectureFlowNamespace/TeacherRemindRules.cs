/*
 * Defines a teacher action for reminding students of the rules, with no data of its own; its
 * default constructor sets a fixed Name and a localized Text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherRemindRules : TeacherAction
    {
        public TeacherRemindRules()
        {
            Name = "TeacherRemindRules action.";
            Text = Localizer.Instance.GetString(StringId.TeacherRemindRules);

        }

        public TeacherRemindRules(TeacherRemindRules other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone builds a new TeacherRemindRules through the copy constructor.
            return new TeacherRemindRules(this);
        }
    }
}
