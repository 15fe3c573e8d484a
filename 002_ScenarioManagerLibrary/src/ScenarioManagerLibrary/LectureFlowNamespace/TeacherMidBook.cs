/*
 * Defines a lecture action tagged MidBook that also sets TargetId to -2 at construction. Copying
 * is left to TeacherLecture and its bases.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherMidBook : TeacherLecture
    {
        public TeacherMidBook()
        {
            LectureType = TeacherLectureType.MidBook;
            TargetId = -2;
        }

        public TeacherMidBook(TeacherMidBook other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherMidBook(this);
        }
    }
}
