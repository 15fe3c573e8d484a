/*
 * Parses the panel name into a PanelTypes value and asks the interface manager to enable or
 * disable the listed buttons on that panel, according to the toggle type.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class TutorialTogglePanelButtonsExecutable : TutorialExecutableAction
    {
        public override void Starting()
        {
            TutorialTogglePanelButtons baseAction = ActionAs<TutorialTogglePanelButtons>();
            PanelTypes panelType = Util.GetEnum<PanelTypes>(baseAction.PanelType);
            KarmaManagers.InterfaceManager.TogglePanelButtons(panelType, baseAction.ToggleType == TutorialToggleType.Enable, baseAction.PanelButtons);
        }
    }
}
