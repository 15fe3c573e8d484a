/*
 * A teacher action with no fields of its own: the constructor sets Name and the localized Text,
 * and Clone makes a copy through the copy constructor, keeping the concrete type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherYell : TeacherAction
    {
        public TeacherYell()
        {
            Name = "TeacherYell";
            Text = Localizer.Instance.GetString(StringId.TeacherYell);
        }
        public TeacherYell(TeacherYell other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherYell(this);
        }
    }
}
