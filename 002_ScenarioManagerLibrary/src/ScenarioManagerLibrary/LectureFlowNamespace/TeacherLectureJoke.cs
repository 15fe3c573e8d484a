/*
 * Defines a lecture action with no fields of its own. It does not set LectureType, and it clones
 * through its copy constructor.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherLectureJoke : TeacherLecture
    {
        public TeacherLectureJoke()
        {
        }

        public TeacherLectureJoke(TeacherLectureJoke other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherLectureJoke(this);
        }
    }
}
