/*
 * A teacher action with no fields of its own. The default constructor sets Name and the localized
 * Text; Clone copies through the copy constructor, which leaves everything to TeacherAction and
 * keeps the concrete type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherTakeAwayPrivileges : TeacherAction
    {
        public TeacherTakeAwayPrivileges()
        {
            Name = "TeacherTakeAwayPrivileges";
            Text = Localizer.Instance.GetString(StringId.TeacherTakeAwayPrivileges);
        }
        public TeacherTakeAwayPrivileges(TeacherTakeAwayPrivileges other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherTakeAwayPrivileges(this);
        }
    }
}
