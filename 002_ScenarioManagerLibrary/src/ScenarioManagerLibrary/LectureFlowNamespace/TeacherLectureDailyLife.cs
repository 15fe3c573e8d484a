/*
 * Defines a lecture action that adds nothing to TeacherLecture and leaves LectureType unset, so
 * that attribute is left out when serialized.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherLectureDailyLife : TeacherLecture
    {
        public TeacherLectureDailyLife()
        {
        }

        public TeacherLectureDailyLife(TeacherLectureDailyLife other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherLectureDailyLife(this);
        }
    }
}
