/*
 * A teacher action carrying an ImageName. The copy constructor and Clone carry it over, and
 * IsEqual adds an ImageName match on top of the base comparison.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherSendImage : TeacherAction, ITechAction
    {
        public string ImageName { get; set; }

        public TeacherSendImage()
        {
            Name = "Teacher send image action.";
            Text = Localizer.Instance.GetString(StringId.TeacherSendImage);
        }
        public TeacherSendImage(TeacherSendImage other) : base(other)
        {
            // ImageName must be copied here because the TeacherAction copy constructor cannot see
            // this subclass's field.
            ImageName = other.ImageName;
        }

        public override BaseAction Clone()
        {
            return new TeacherSendImage(this);
        }
        public override bool IsEqual(BaseAction arg)
        {
            return base.IsEqual(arg) && (arg as TeacherSendImage).ImageName == ImageName;
        }
    }
}
