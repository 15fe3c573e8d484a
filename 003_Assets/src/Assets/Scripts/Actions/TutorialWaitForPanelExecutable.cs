/*
 * Waits for a panel of the configured type to open (Enable) or close (otherwise). Starting
 * subscribes a handler to the matching InterfaceManager event, the handler sets _panelOk, and
 * Execute polls that flag. Duration is float.MaxValue, so only the event ends the step. Only
 * events raised after Starting count, so a panel that is already open does not satisfy an open
 * wait.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class TutorialWaitForPanelExecutable : TutorialExecutableAction
    {
        private TutorialWaitForPanel _baseAction;

        private bool _panelOk;

        public override void Starting()
        {
            Duration = float.MaxValue;
            _baseAction = ActionAs<TutorialWaitForPanel>();
            PanelTypes panelType = Util.GetEnum<PanelTypes>( _baseAction.PanelType );

            if( _baseAction.ToggleType == TutorialToggleType.Enable )
            {
                KarmaManagers.InterfaceManager.PanelOpened +=
                    type =>
                    {
                        if (type == panelType) _panelOk = true;
                    };
            }
            else
            {
                KarmaManagers.InterfaceManager.PanelClosed +=
                    type =>
                    {
                        if (type == panelType) _panelOk = true;
                    };
            }
        }

        protected override ActionState Execute()
        {
            return _panelOk ? ActionState.Success : ActionState.Active;
        }
    }
}
