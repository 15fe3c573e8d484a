/*
 * Defines a teacher action for talking privately, with no data of its own; its default constructor
 * sets a fixed Name and a localized Text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    // Talk Privately means that Teacher regulates it with certain person
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherTalkPrivately : TeacherAction
    {
        public TeacherTalkPrivately()
        {
            Name = "TeacherTalkPrivately.";
            Text = Localizer.Instance.GetString(StringId.TeacherTalkPrivately);

        }

        public TeacherTalkPrivately(TeacherTalkPrivately other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            // Clone returns a new TeacherTalkPrivately built by the copy constructor, which adds
            // nothing beyond the copying that TeacherAction does.
            return new TeacherTalkPrivately(this);
        }
    }
}
