/*
 * A teacher action with no fields of its own: the constructor sets Name and the localized Text,
 * and Clone builds a copy through the copy constructor, keeping the concrete type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherShake : TeacherAction
    {
        public TeacherShake()
        {
            Name = "TeacherShake";
            Text = Localizer.Instance.GetString(StringId.TeacherShake);
        }
        public TeacherShake(TeacherShake other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherShake(this);
        }
    }
}
