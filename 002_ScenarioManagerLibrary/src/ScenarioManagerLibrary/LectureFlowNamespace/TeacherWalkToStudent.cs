using System.ComponentModel;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Teacher comes to student before teaching a lecture to him.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherWalkToStudent : TeacherAction
    {
        /// <summary>
        /// Only Name is set; Text is left to the base class.
        /// </summary>
        public TeacherWalkToStudent()
        {
            Name = "TeacherWalkToStudent";
        }

        public TeacherWalkToStudent(TeacherWalkToStudent other) : base(other)
        {
        }

        /// <summary>
        /// Clone copies only the base fields.
        /// </summary>
        public override BaseAction Clone()
        {
            return new TeacherWalkToStudent(this);
        }
    }
}
