/*
 * Defines the TeacherMidEbook lecture action, tagged MidEbook with TargetId -2 at construction.
 * Its copy constructor sets neither value and defers to TeacherLecture.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherMidEbook : TeacherLecture
    {
        public TeacherMidEbook()
        {
            LectureType = TeacherLectureType.MidEbook;
            TargetId = -2;
        }

        public TeacherMidEbook(TeacherMidEbook other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherMidEbook(this);
        }
    }
}
