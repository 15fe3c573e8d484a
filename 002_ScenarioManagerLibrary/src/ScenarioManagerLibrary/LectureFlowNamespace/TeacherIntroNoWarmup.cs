/*
 * Defines a lecture action tagged IntroNoWarmup that also starts with TargetId set to -2, unlike
 * the lecture types that leave TargetId alone.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherIntroNoWarmup : TeacherLecture
    {
        public TeacherIntroNoWarmup()
        {
            LectureType = TeacherLectureType.IntroNoWarmup;
            TargetId = -2;
        }

        /// <summary>
        /// This copy constructor sets neither value; LectureType is copied by TeacherLecture.
        /// </summary>
        public TeacherIntroNoWarmup(TeacherIntroNoWarmup other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherIntroNoWarmup(this);
        }
    }
}
