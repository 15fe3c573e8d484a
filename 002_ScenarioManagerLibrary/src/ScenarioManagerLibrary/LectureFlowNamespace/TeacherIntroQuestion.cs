/*
 * Defines a lecture action tagged IntroQuestion at construction. Its fields, image list and
 * serialization rules all come from TeacherLecture.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherIntroQuestion : TeacherLecture
    {
        public TeacherIntroQuestion()
        {
            LectureType = TeacherLectureType.IntroQuestion;
        }

        public TeacherIntroQuestion(TeacherIntroQuestion other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone yields a new TeacherIntroQuestion through the copy constructor.
            return new TeacherIntroQuestion(this);
        }
    }
}
