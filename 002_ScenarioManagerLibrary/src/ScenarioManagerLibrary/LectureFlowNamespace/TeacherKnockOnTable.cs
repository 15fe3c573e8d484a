/*
 * Defines a teacher action for knocking on the table, with no data of its own; it sets a fixed
 * Name and a localized Text on construction.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherKnockOnTable : TeacherAction
    {
        public TeacherKnockOnTable()
        {
            Name = "TeacherKnockOnTable";
            // Its Text uses StringId.KnockOnTheTable, whose name differs from the class name.
            Text = Localizer.Instance.GetString(StringId.KnockOnTheTable);
        }

        public TeacherKnockOnTable(TeacherKnockOnTable other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherKnockOnTable(this);
        }
    }
}
