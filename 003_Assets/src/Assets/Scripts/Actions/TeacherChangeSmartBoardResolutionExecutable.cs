/*
 * Sets the smart board resolution in the shared environment properties. Starting copies Resolution
 * from the TeacherChangeSmartBoardResolution action into a field, and Execute writes that value as
 * an int and succeeds at once. Starting and Completing replace the base versions, so this action
 * opens no speech bubble and makes no gaze change, dealing result or cooldown.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Actions.Interfaces;
using ScenarioManagerLibrary.Enums;
namespace Assets.Scripts.Actions
{
    public class TeacherChangeSmartBoardResolutionExecutable : TeacherExecutableAction, ITechExecutable
    {

        private ScreenResolution _resolution;

        public TeacherChangeSmartBoardResolutionExecutable()
        {
            Action = new TeacherChangeSmartBoardResolution();
        }

        public string Tooltip { get; set; }

        public override void Starting()
        {
            _resolution = ActionAs<TeacherChangeSmartBoardResolution>().Resolution;
        }

        public override void Completing()
        {
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_APP_RESOLUTION_CHANGED);
        }

        protected override ActionState Execute()
        {
            // The enum goes into the environment properties as its integer value.
            InterLevelData.UnityGameState.EnvironmentProps.UpdateProperties(EnvironmentProperties.EnvironmentVariables.SmartBoardResolution,
                (int)_resolution);
            return ActionState.Success;
        }
    }
}
