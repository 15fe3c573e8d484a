/*
 * Shows an information panel with a text and an optional action button whose state the caller
 * picks through ButtonState; Hide deactivates the panel. Each Show call replaces the button's
 * click listeners, so only the latest caller's callback stays wired.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.Scripts.UI
{
    public class MainMenuInformationPanel : MonoBehaviour
    {
        /// <summary>
        /// Hidden removes the button, Visible shows it clickable, and NotInteractable shows it
        /// disabled.
        /// </summary>
        public enum ButtonState
        {
            Hidden,
            Visible,
            NotInteractable
        }

        [SerializeField]
        private Text text;
        [SerializeField]
        private Button button;
        [SerializeField]
        private Text buttonLabel;
        [SerializeField]
        private TextLocalizer Header;

        public void Show(string text, ButtonState buttonState, string buttonLabel = null, UnityAction onButtonClicked = null)
        {
            // Listeners from an earlier Show are removed first; without this, a stale callback
            // would fire alongside the new one.
            button.onClick.RemoveAllListeners();

            this.text.text = text;
            if (buttonState == ButtonState.Hidden)
            {
                button.gameObject.SetActive(false);
            }
            else
            {
                button.gameObject.SetActive(true);
                // Only Visible leaves the button clickable; NotInteractable still gets its label
                // and listener.
                button.interactable = buttonState == ButtonState.Visible;
                this.buttonLabel.text = buttonLabel;
                button.onClick.AddListener(onButtonClicked);
            }

            // The panel object is activated last, after its content is set.
            gameObject.SetActive(true);
        }

        public void Show(StringId header, string text, ButtonState buttonState, string buttonLabel = null, UnityAction onButtonClicked = null)
        {
            button.onClick.RemoveAllListeners();

            this.text.text = text;
            SetHeader(header);
            if (buttonState == ButtonState.Hidden)
            {
                button.gameObject.SetActive(false);
            }
            else
            {
                button.gameObject.SetActive(true);
                button.interactable = buttonState == ButtonState.Visible;
                this.buttonLabel.text = buttonLabel;
                button.onClick.AddListener(onButtonClicked);
            }

            gameObject.SetActive(true);
        }

        private void SetHeader(StringId header)
        {
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
