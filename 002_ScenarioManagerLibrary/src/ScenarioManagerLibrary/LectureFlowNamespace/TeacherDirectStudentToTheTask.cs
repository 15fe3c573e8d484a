/*
 * Defines a teacher action for directing a student to the task, with no data of its own. Only the
 * default constructor sets its Name and localized Text.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    // Student should put thier hands down to take the lesson.
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherDirectStudentToTheTask : TeacherAction
    {
        public TeacherDirectStudentToTheTask()
        {
            Name = "TeacherDirectStudentToTheTask";
            Text = Localizer.Instance.GetString(StringId.TeacherDirectStudentToTheTask);

        }

        /// <summary>
        /// The copy constructor adds nothing, leaving all copying to the TeacherAction copy
        /// constructor and the base chain above it.
        /// </summary>
        public TeacherDirectStudentToTheTask(TeacherDirectStudentToTheTask other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherDirectStudentToTheTask(this);
        }
    }
}
