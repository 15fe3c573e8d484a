/*
 * Teacher assignment to protect equipment that wraps a new TeacherAssignToProtectEquipment data
 * action and takes its displayed name from the localizer; it implements IInterfaceUpdater.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherAssignToProtectEquipmentExecutable : TeacherExecutableAction, IInterfaceUpdater
    {
        public TeacherAssignToProtectEquipmentExecutable()
        {
            Action = new TeacherAssignToProtectEquipment();
        }
        
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.ExecAssignToProtectEquipment);
        }
    }
}
