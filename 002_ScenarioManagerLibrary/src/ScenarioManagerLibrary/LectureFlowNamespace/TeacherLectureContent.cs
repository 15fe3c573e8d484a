/*
 * Defines a lecture action with no settings of its own. LectureType stays at its default, and
 * cloning goes through the copy constructor.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherLectureContent : TeacherLecture
    {
        public TeacherLectureContent()
        {
        }

        public TeacherLectureContent(TeacherLectureContent other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherLectureContent(this);
        }
    }
}
