/*
 * Defines an idle teacher action with no fields; it sets no Name or Text and clones through its
 * copy constructor.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherIdle : TeacherAction
    {
        public TeacherIdle()
        {
        }

        public TeacherIdle(TeacherIdle other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherIdle(this);
        }
    }
}
