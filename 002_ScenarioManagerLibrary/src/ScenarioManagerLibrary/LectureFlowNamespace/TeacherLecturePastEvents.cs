/*
 * Defines a lecture action that adds nothing to TeacherLecture. LectureType is left at its zero
 * value, and Clone builds a copy through the copy constructor.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherLecturePastEvents : TeacherLecture
    {
        public TeacherLecturePastEvents()
        {
        }

        public TeacherLecturePastEvents(TeacherLecturePastEvents other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherLecturePastEvents(this);
        }
    }
}
