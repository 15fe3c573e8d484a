/*
 * Defines a lecture action with no state of its own and no LectureType set; all its data and
 * copying come from TeacherLecture.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherLecturePractice : TeacherLecture
    {
        public TeacherLecturePractice()
        {
        }

        public TeacherLecturePractice(TeacherLecturePractice other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherLecturePractice(this);
        }
    }
}
