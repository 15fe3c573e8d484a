/*
 * Shows one labelled stat as a bar fill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class StatEntry : MonoBehaviour
    {
        [SerializeField]
        Image _fill = null;
        [SerializeField]
        Text _text = null;
        [SerializeField]
        int _stepAmt = 0;

        public void Set(string stat, float fillAmt)
        {
            _text.text = stat;

            // With steps, the fill snaps to the nearest step: 5 steps and 0.37 give 1.85, rounded
            // to 2, so the fill is 0.4.
            if (_stepAmt > 0)
            {
                fillAmt *= _stepAmt;
                fillAmt = Mathf.Round(fillAmt) / _stepAmt;
            }
            _fill.fillAmount = fillAmt;

        }
    }
}
