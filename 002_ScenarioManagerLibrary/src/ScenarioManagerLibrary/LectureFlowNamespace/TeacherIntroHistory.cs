/*
 * Defines a lecture action tagged IntroHistory in its default constructor. All its data lives in
 * TeacherLecture, whose copy constructor also carries LectureType over to clones.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherIntroHistory : TeacherLecture
    {
        public TeacherIntroHistory()
        {
            LectureType = TeacherLectureType.IntroHistory;
        }

        public TeacherIntroHistory(TeacherIntroHistory other) 
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherIntroHistory(this);
        }
    }
}
