/*
 * Defines a teacher action for looking at a student, with no data of its own; its localized Text
 * is set in the default constructor.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherLookAtStudent : TeacherAction
    {
        public TeacherLookAtStudent()
        {
            // The Name string here is LookAtStudent, without the Teacher prefix that most sibling
            // actions use.
            Name = "LookAtStudent";
            Text = Localizer.Instance.GetString(StringId.TeacherLookAtStudent);

        }

        public TeacherLookAtStudent(TeacherLookAtStudent other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherLookAtStudent(this);
        }
    }
}
