/*
 * Defines a teacher action with no data of its own; its default constructor only sets a Name and a
 * localized Text.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Text;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    // Assign Each student in the lab to put the
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TeacherAssignToProtectEquipment : TeacherAction
    {
        public TeacherAssignToProtectEquipment()
        {
            Name = "TeacherAssignToProtectEquipment.";
            // Text is looked up from Localizer at construction for this StringId, and this class's
            // copy constructor adds no lookup of its own.
            Text = Localizer.Instance.GetString(StringId.TeacherAssignToProtectEquipment);
        }

        public TeacherAssignToProtectEquipment(TeacherAssignToProtectEquipment other)
            : base(other)
        {
        }

        public override BaseAction Clone()
        {
            return new TeacherAssignToProtectEquipment(this);
        }
    }
}
