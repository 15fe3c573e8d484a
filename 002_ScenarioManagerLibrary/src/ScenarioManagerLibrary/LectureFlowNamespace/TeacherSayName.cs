/*
 * A teacher action with no fields of its own: the default constructor sets Name and the localized
 * Text, and Clone copies through the copy constructor, keeping the concrete type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherSayName : TeacherAction
    {
        public TeacherSayName()
        {
            Name = "Teacher say name action.";
            Text = Localizer.Instance.GetString(StringId.TeacherSayName);
        }
        public TeacherSayName(TeacherSayName other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherSayName(this);
        }
    }
}
