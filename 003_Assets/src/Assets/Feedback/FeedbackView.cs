/*
 * Wires a feedback panel's buttons: Close asks the parent MobileScoreView to return to the menu,
 * and GiveFeedback opens the configured link, marks feedback as given and hides the panel.
 */
using Assets.Scripts;
using Assets.Plugins.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Feedback {
    public class FeedbackView : MonoBehaviour {
        public Button GiveFeedback;
        public Button Close;
        public string feedbacklink = string.Empty;

        public void Start() {
            // The link is read once here, so the click handler opens whatever value was configured
            // at Start.
            feedbacklink = RemoteConfig.configList.Lookup("feedbacklink");
            Close.onClick.AddListener(() => {
                GetComponentInParent<MobileScoreView>().ReturnToMenu();
            });
            GiveFeedback.onClick.AddListener(() => {
                Application.OpenURL(feedbacklink);
                PlayerPrefs.SetInt("FeedbackGiven", 1);
                PlayerPrefs.Save();
                gameObject.SetActive(false);
            });
        }
    }
}
