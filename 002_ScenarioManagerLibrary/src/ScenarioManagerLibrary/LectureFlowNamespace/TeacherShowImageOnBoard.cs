/*
 * A teacher action carrying an ImageName, which the copy constructor and Clone carry over.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherShowImageOnBoard : TeacherAction, ITechAction
    {
        public string ImageName { get; set; }

        public TeacherShowImageOnBoard()
        {
            Name = "Teacher show image on board.";
            Text = Localizer.Instance.GetString(StringId.TeacherShowImageOnBoard);
        }
        public TeacherShowImageOnBoard(TeacherShowImageOnBoard other) : base(other)
        {
            ImageName = other.ImageName;
        }

        public override BaseAction Clone()
        {
            return new TeacherShowImageOnBoard(this);
        }
        public override bool IsEqual(BaseAction arg)
        {
            // Unlike TeacherSendImage, this skips base.IsEqual: arg matches when it is this type
            // with an equal ImageName, and no other field is compared here.
            return arg is TeacherShowImageOnBoard && (arg as TeacherShowImageOnBoard).ImageName == ImageName;
        }
    }
}
