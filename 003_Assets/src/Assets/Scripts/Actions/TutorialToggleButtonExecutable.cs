/*
 * At start, enables or disables each listed interface button and lecture activity button according
 * to the toggle type, then runs base setup. Execute succeeds on the first poll. Completing
 * advances the tutorial progress flags shared on InterfaceManager. It acts only once the move part
 * is done and the interface part is not yet done, and it looks only at the first listed button.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class TutorialToggleButtonExecutable : TutorialExecutableAction
    {
        private TutorialToggleButton _baseAction;
        public override void Starting()
        {
            _baseAction = ActionAs<TutorialToggleButton>();
            foreach (string buttonName in _baseAction.Buttons)
            {
                PanelTypes panelType = Util.GetEnum<PanelTypes>(buttonName);
                KarmaManagers.InterfaceManager.SetButton(panelType, _baseAction.ToggleType == TutorialToggleType.Enable );
            }

            foreach( string button in _baseAction.LectureButtons )
            {
                KarmaManagers.InterfaceManager.SetActivityButtonActive( button, _baseAction.ToggleType == TutorialToggleType.Enable );
            }

            base.Starting();
        }

        public override void Completing()
        {
            base.Completing();
            // This guard keeps progress ordered: nothing is counted before MoveCompleted, and
            // nothing is counted after InterfaceCompleted.
            if( !KarmaManagers.InterfaceManager.MoveCompleted || KarmaManagers.InterfaceManager.InterfaceCompleted ) return;

            // Buttons must be non-empty here. A first button of Settings completes the interface
            // part; QuitConfirmation completes the timeline part, but only once.
            PanelTypes panelType = Util.GetEnum<PanelTypes>( _baseAction.Buttons[0] );
            if( panelType == PanelTypes.Settings )
            {
                KarmaManagers.InterfaceManager.InterfaceCompleted = true;
                KarmaManagers.InterfaceManager.CompletedTutorialPartCount++;
            }
            else if( !KarmaManagers.InterfaceManager.TimelineCompleted )
            {
                if( panelType == PanelTypes.QuitConfirmation )
                {
                    KarmaManagers.InterfaceManager.TimelineCompleted = true;
                    KarmaManagers.InterfaceManager.CompletedTutorialPartCount++;
                }
            }
        }

        protected override ActionState Execute()
        {
            return ActionState.Success;
        }
    }
}
