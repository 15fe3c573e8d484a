/*
 * Defines a lecture action tagged OutroQuiz at construction, adding no fields. Clone builds its
 * copy through the copy constructor.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherOutroQuiz : TeacherLecture
    {
        public TeacherOutroQuiz()
        {
            LectureType = TeacherLectureType.OutroQuiz;
        }

        public TeacherOutroQuiz(TeacherOutroQuiz other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherOutroQuiz(this);
        }
    }
}
