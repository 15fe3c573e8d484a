/*
 * Defines a lecture action whose constructor tags it with LectureType IntroDailyLife. The copy
 * constructor relies on TeacherLecture to copy that tag.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherIntroDailyLife : TeacherLecture
    {
        public TeacherIntroDailyLife()
        {
            LectureType = TeacherLectureType.IntroDailyLife;
        }

        public TeacherIntroDailyLife(TeacherIntroDailyLife other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone goes through the copy constructor.
            return new TeacherIntroDailyLife(this);
        }
    }
}
