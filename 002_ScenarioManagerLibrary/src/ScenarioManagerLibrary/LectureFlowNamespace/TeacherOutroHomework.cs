/*
 * Defines a lecture action tagged OutroHomework when constructed. All its fields and their copying
 * come from TeacherLecture, and Clone uses the copy constructor.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherOutroHomework : TeacherLecture
    {
        public TeacherOutroHomework()
        {
            LectureType = TeacherLectureType.OutroHomework;
        }

        public TeacherOutroHomework(TeacherOutroHomework other) 
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherOutroHomework(this);
        }
    }
}
