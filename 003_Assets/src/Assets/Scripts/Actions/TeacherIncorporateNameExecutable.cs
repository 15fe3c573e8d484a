/*
 * Speaks the target student's name. Starting writes Target.name into Action.Text before
 * base.Starting, so the speech bubble shows the name. Only an empty name falls back to the
 * localized StringId string.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    /// <summary>
    ///     Teacher says student's name during the speech!
    /// </summary>
    public class TeacherIncorporateNameExecutable : TeacherExecutableAction, IInterfaceUpdater
    {
     
        public TeacherIncorporateNameExecutable()
        {
            Action = new TeacherIncorporateName();
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.INCORPORATE_NAME);
        }

        public override void Starting()
        {
            Action.Text = Target.name;
            base.Starting();
        }


    }
}
