/*
 * Wires the mobile main menu buttons to scenes and menus and localises their labels in Start. The
 * multiplayer button starts disabled. It is enabled at once in an isolated environment or when the
 * user already has permission. Otherwise it is enabled later, when MultiplayerRequestControl's
 * polling of the API reports that permission is granted. The polling also records whether a
 * request exists, which MultiplayerButtonOnPointerEnter uses to offer a request or repeat-request
 * button in the information panel.
 */
using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Plugins.Scripts.UI.Mobile
{
    public class MainMenuMobile : MonoBehaviour
    {
        public Button Tutorial;
        public Button SinglePlayer;
        public Button MultiPlayer;
        public Button LoadReport;
        public Button Quit;
        public Button Information;

        public Text ErrorText;
        public MainMenuInformationPanel InformationPanel;

        public GameObject NoMultiplayerImage;

        private ApplicationConfig _appConfig;
        /// <summary>
        /// Set after the first full polling round. Until then, hovering the multiplayer button only
        /// hides the panel.
        /// </summary>
        private bool _multiplayerPermissionQueryFinished;
        private bool _hasMultiplayerPermission;
        /// <summary>
        /// Chooses the request or repeat-request label. It is set both by polling and by the panel
        /// button.
        /// </summary>
        private bool _wasMultiplayerPermissionRequested;

        private void Start()
        {
            _appConfig = InterLevelData.AppConfig;
            ErrorText.text = string.Empty;

            Tutorial.onClick.AddListener(() => 
            {
                InterLevelData.GameTier = "Tutorial";
                MenuNavigator.Proceed(false, MenuType.LessonFlow);
            });
            Tutorial.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.MainMenu_Tutorial);

            SinglePlayer.onClick.AddListener(() =>
            {
                MenuNavigator.Proceed(false, MenuType.None);
            });
            SinglePlayer.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.MainMenu_Level1);

            MultiPlayer.onClick.AddListener(() =>
            {
                InterLevelData.GameTier = "Level 2"; //it was default before but to be in sure...
                KarmaNetwork.LoadLevel("MultiplayerMenuScene");
            });
            MultiPlayer.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.MainMenu_Level2);
            // Non-interactable at start. The permission code below makes it interactable once
            // permission is granted.
            MultiPlayer.interactable = false;

            LoadReport.onClick.AddListener(() =>
            {
                 MenuNavigator.Proceed(false, MenuType.Reports);
            });


            // Quit is optional. When it is assigned, it clears the stored user and returns to the
            // login scene.
            if (Quit)
            {
                Quit.onClick.AddListener(() =>
                {
                    _appConfig.UserInfo = null;
                    KarmaNetwork.LoadLevel("LoginMenuScene");
                });
            }

            Information.onClick.AddListener(() =>
            {
                About();
            });

            // The isolated check short-circuits, so UserInfo is not read there. In every other
            // case, UserInfo must be set.
            _hasMultiplayerPermission = _appConfig.IsolatedEnvironment || _appConfig.UserInfo.HasMultiplayerPermission;
            if (_hasMultiplayerPermission)
            {
                MultiPlayer.interactable = true;
                NoMultiplayerImage.SetActive(false);
            }
            else
            {
                StartCoroutine(MultiplayerRequestControl());
            }
        }

        private IEnumerator MultiplayerRequestControl()
        {
            // Read once, so every polling round uses this id.
            string userId = _appConfig.UserInfo.Id;
            bool prevRequestBool = false;
            bool requestBool = false;

            // Each round asks whether permission is granted and, if so, enables the button and
            // stops. Otherwise it asks whether a request exists, records that, and waits ten
            // seconds before asking again.
            while (!_hasMultiplayerPermission)
            {
                WWW www = ApiManager.GetMultiplayerPermissionInfo(userId);
                yield return www;

                // An unparsable response makes TryParse yield false, so the loop continues.
                bool.TryParse(www.text, out _hasMultiplayerPermission);
                if (_hasMultiplayerPermission)
                {
                    MultiPlayer.interactable = true;
                    NoMultiplayerImage.SetActive(false);
                    yield break;
                }



                WWW wwwApp = ApiManager.GetMultiplayerRequestInfo(userId);
                yield return wwwApp;

                bool.TryParse(wwwApp.text, out requestBool);
                _multiplayerPermissionQueryFinished = true;
                // Only a change since the last round is copied, so a request made through the
                // panel is not reset by a response that is still false.
                if (prevRequestBool != requestBool)
                {
                    _wasMultiplayerPermissionRequested = requestBool;
                    prevRequestBool = requestBool;
                }

                // A real-time wait, so the interval holds even when Time.timeScale is zero.
                yield return new WaitForSecondsRealtime(10f);
            }
        }

        public void About()
        {
            InformationPanel.Show(StringId.MainMenu_About,
                    Localizer.Instance.GetString(StringId.MainMenu_AboutText), MainMenuInformationPanel.ButtonState.Visible,
                    Localizer.Instance.GetString(StringId.MainMenu_Ok),
                    () => { InformationPanel.Hide(); });
        }

        /// <summary>
        /// Shows the no-rights panel only after polling has answered at least once while permission
        /// is still missing. In every other case, it hides the panel.
        /// </summary>
        public void MultiplayerButtonOnPointerEnter()
        {
            if (_multiplayerPermissionQueryFinished && !_hasMultiplayerPermission)
            {
                // Once a request was made, the text changes to a repeat request.
                MainMenuInformationPanel.ButtonState multiplayerButtonState = MainMenuInformationPanel.ButtonState.Visible;
                string buttonText = _wasMultiplayerPermissionRequested ? Localizer.Instance.GetString(StringId.MainMenu_RepeatRequestPermission) : Localizer.Instance.GetString(StringId.MainMenu_RequestPermission);

                InformationPanel.Show(Localizer.Instance.GetString(StringId.MainMenu_NoMultiplayerRights),
                    multiplayerButtonState, buttonText,
                    () =>
                    {
                        // Marks the request as made, then reshows the panel so its label switches
                        // to the repeat text. Then it posts the request with the user's email and
                        // an empty second argument.
                        _wasMultiplayerPermissionRequested = true;
                        MultiplayerButtonOnPointerEnter();
                        ApiManager.PostMultiplayerRequest(_appConfig.UserInfo.Email, string.Empty);
                    });
            }
            else
            {
                InformationPanel.Hide();
            }
        }

        public void ShowReportOnPointerEnter()
        {
        }

        /// <summary>
        /// Hovering the single-player buttons hides any open information panel.
        /// </summary>
        public void SinglePlayerButtonsOnPointerEnter()
        {
            InformationPanel.Hide();
        }
    }
}
