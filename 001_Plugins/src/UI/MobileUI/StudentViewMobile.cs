/*
 * Mobile student view that uses the mobile action button prefab and, while shown, hides the
 * interface manager's other windows under the StudentClicked rule set, showing them again when
 * disabled.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using ScenarioManagerLibrary;
using Assets.Scripts.Managers;

namespace UI.MobileUI
{
    public class StudentViewMobile : StudentView
    {
        protected override PrefabType ActionButtonPrefabType => PrefabType.StudentPanelActionButtonMobile;

        private void OnEnable()
        {
            // Skipped when no interface manager exists.
            if (KarmaManagers.InterfaceManager != null)
                KarmaManagers.InterfaceManager.CloseAllWindows(RuleSet.StudentClicked, true);
        }
        private void OnDisable()
        {
            if(KarmaManagers.InterfaceManager != null)
                KarmaManagers.InterfaceManager.ShowAllWindows(RuleSet.StudentClicked, true);
        }
    }
}
