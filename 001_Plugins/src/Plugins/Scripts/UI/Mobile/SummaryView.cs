/*
 * Fills the summary with the scenario's readable name in bold, then the text the regex captures
 * from the description: the part after an underscore-wrapped first line, up to the next
 * underscore.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Plugins.Scripts.UI.Mobile
{
    public class SummaryView : CollapsableView
    {
        [SerializeField]
        private Text _content;

        protected override void OnShow()
        {
            base.OnShow();

            Refresh();
        }

        public void Refresh()
        {
            var regex = new Regex(@"_[^_]*_\n([^_]*)_[^_]*");
            var match = regex.Match(InterLevelData.EditorGameState.Scenario.Description);
            // If the regex finds no match, group 1 is empty and only the name is shown.
            _content.text = $"<b>{InterLevelData.UnityGameState.Scenario.ReadableName}</b>\n{match.Groups[1]}";
        }
    }
}
