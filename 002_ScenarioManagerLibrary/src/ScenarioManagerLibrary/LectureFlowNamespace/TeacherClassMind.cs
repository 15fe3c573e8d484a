/*
 * Defines a teacher action with no fields, and its constructor sets no Name or Text. Cloning uses
 * the copy constructor, which only forwards to the base.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherClassMind : TeacherAction
    {
        public TeacherClassMind()
        {
        }

        public TeacherClassMind(TeacherClassMind other) : base (other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherClassMind(this);
        }
    }
}
