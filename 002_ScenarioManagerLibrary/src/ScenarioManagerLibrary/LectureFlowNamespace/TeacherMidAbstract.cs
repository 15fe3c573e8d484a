/*
 * Defines a lecture action tagged MidAbstract at construction. It has no fields of its own and
 * relies on TeacherLecture to copy the tag.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherMidAbstract : TeacherLecture
    {
        public TeacherMidAbstract()
        {
            LectureType = TeacherLectureType.MidAbstract;
        }

        public TeacherMidAbstract(TeacherMidAbstract other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherMidAbstract(this);
        }
    }
}
