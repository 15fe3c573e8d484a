/*
 * Defines a lecture action for checking student tablets. It inherits the timing, slot and image
 * fields of TeacherLecture and sets only Text and Name.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherCheckStudentTablets : TeacherLecture
    {
        public TeacherCheckStudentTablets()
        {
            // LectureType is left at its zero default, so ShouldSerializeLectureType leaves it out
            // unless it is set later.
            Text = Localizer.Instance.GetString(StringId.TeacherCheckStudentTablets);
            Name = "TeacherCheckStudentTablets";
        }

        public TeacherCheckStudentTablets(TeacherCheckStudentTablets other) : base (other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherCheckStudentTablets(this);
        }

    }
}
