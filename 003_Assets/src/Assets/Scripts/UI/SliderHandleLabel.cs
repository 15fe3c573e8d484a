/*
 * Keeps a Text label in step with a Slider: it renders once in Awake, then again on every value
 * change, either as the raw number or as a rounded percentage.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    [RequireComponent(typeof (Text))]
    public class SliderHandleLabel : MonoBehaviour
    {
        public RenderingType RenderType;
        public Slider Slider;
        private Text _label;

        private void Awake()
        {
            _label = GetComponent<Text>();
            RenderValue();

            // Add value changed listener
            Slider.onValueChanged.AddListener(a => RenderValue());
        }

        public void RenderValue()
        {
            switch (RenderType)
            {
                case RenderingType.Default:
                    // Invariant culture keeps the decimal point a period whatever the system
                    // locale.
                    _label.text = Slider.value.ToString(CultureInfo.InvariantCulture);
                    break;
                case RenderingType.Percentage:
                    // Example: 0.456 times 100 is 45.6, which rounds to 46 and shows as "%46".
                    _label.text = string.Format("%{0}", Mathf.RoundToInt(Slider.value*100));
                    break;
            }
        }
    }
}
