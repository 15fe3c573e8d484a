/*
 * Defines a lecture action tagged MidConcrete in its default constructor. It adds no fields, and
 * TeacherLecture copies the tag on clone.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherMidConcrete : TeacherLecture
    {
        public TeacherMidConcrete()
        {
            LectureType = TeacherLectureType.MidConcrete;
        }

        public TeacherMidConcrete(TeacherMidConcrete other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherMidConcrete(this);
        }
    }
}
