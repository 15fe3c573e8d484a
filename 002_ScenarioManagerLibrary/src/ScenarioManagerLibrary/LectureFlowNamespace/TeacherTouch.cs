/*
 * A teacher action with no fields of its own: the constructor sets Name and the localized Text,
 * and Clone builds a copy through the copy constructor, keeping the type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherTouch : TeacherAction
    {
        public TeacherTouch()
        {
            Name = "TeacherTouch";
            Text = Localizer.Instance.GetString(StringId.TeacherTouch);
        }

        public TeacherTouch(TeacherTouch other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherTouch(this);
        }
    }
}
