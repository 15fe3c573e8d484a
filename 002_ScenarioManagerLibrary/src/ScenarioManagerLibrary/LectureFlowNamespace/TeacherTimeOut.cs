/*
 * A teacher action with no fields of its own: the constructor sets Name and the localized Text,
 * and Clone copies through the TeacherAction copy constructor, keeping the concrete type.
 */
using System.ComponentModel;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TeacherTimeOut : TeacherAction
    {
        public TeacherTimeOut()
        {
            Name = "TeacherTimeOut action.";
            Text = Localizer.Instance.GetString(StringId.TeacherTimeOut);
        }
        public TeacherTimeOut(TeacherTimeOut other) : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherTimeOut(this);
        }
    }
}
