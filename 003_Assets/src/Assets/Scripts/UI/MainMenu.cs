/*
 * Runs the main menu scene. Start sets the localized button labels, hooks each button to a
 * KarmaNetwork scene load and decides whether the multiplayer button can be used. The
 * single-player and multiplayer buttons first run KarmaUtils.GetUserProgress as a coroutine and
 * load their scene only from its callback. Without multiplayer permission, a coroutine polls the
 * server and keeps three shared flags: whether the query has run, whether permission exists and
 * whether access was requested. The pointer-enter handlers read those flags to fill the
 * MainMenuInformationPanel, whose button posts an access request.
 */
using UnityEngine;
using UnityEngine.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Collections;
using Assets.Scripts.Managers;

namespace Assets.Scripts.UI
{
	public class MainMenu : MonoBehaviour
	{
		public Button Tutorial;
        public Button SinglePlayer;
        public Button MultiPlayer;
        public Button LoadReport;
        public Button Quit;

		public Button Information;
        public Button About;

        public GameObject AboutPanel;
        public Button AboutOK;

        public Text ErrorText;

        public MainMenuInformationPanel InformationPanel;

        public GameObject NoMultiplayerImage;

        /// <summary>
        /// Read from InterLevelData in Start. Quit clears its UserInfo, and the permission code
        /// reads UserInfo.Id and Email from it.
        /// </summary>
        private ApplicationConfig _appConfig;

        /// <summary>
        /// Set once a poll round has read the request status. Until then, hovering the multiplayer
        /// button only hides the panel.
        /// </summary>
        bool _multiplayerPermissionQueryFinished;
        bool _hasMultiplayerPermission;

        /// <summary>
        /// True when a request is known to be pending, either from the server's answer or set
        /// locally by the panel's request button.
        /// </summary>
        bool _wasMultiplayerPermissionRequested;

        private void Start()
        {
            _appConfig = InterLevelData.AppConfig;

            ErrorText.text = string.Empty;

            Tutorial.onClick.AddListener(() =>
            {
                // GameTier is written to the shared InterLevelData before the scene load starts.
                InterLevelData.GameTier = "Tutorial";
                KarmaNetwork.LoadLevel("TutorialSelectionScene");
            });
            Tutorial.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.MainMenuTutorial);
            
            SinglePlayer.onClick.AddListener(() =>
            {
                InterLevelData.GameTier = "Level 1";
                // The scene is loaded only inside the callback given to GetUserProgress, so the
                // load waits for that coroutine to call it.
                StartCoroutine(KarmaUtils.GetUserProgress(InterLevelData.AppConfig.UserInfo, () =>
                {
                    KarmaNetwork.LoadLevel("ScenarioEditScene");
                }));
            });
            SinglePlayer.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.MainMenuSinglePlayer);

            MultiPlayer.onClick.AddListener(() =>
            {
                StartCoroutine(KarmaUtils.GetUserProgress(InterLevelData.AppConfig.UserInfo, () =>
                {
                    // Unlike single player, the tier is set inside the callback, after the
                    // progress fetch.
                    InterLevelData.GameTier = "Level 1";
                    KarmaNetwork.LoadLevel("MultiplayerMenuScene");
                }));
            });
            MultiPlayer.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.MainMenuMultiPlayer);
            // Non-interactable at start. The permission code below makes it interactable once
            // permission is granted.
            MultiPlayer.interactable = false;

            LoadReport.onClick.AddListener(() =>
            {
                KarmaNetwork.LoadLevel("ViewReportsScene");
            });

            Quit.onClick.AddListener(() =>
            {
                // UserInfo is cleared before returning to login, so the shared config no longer
                // holds the logged-in user.
                _appConfig.UserInfo = null;
                KarmaNetwork.LoadLevel("LoginMenuScene");
            });

            // About and AboutOK may be left unassigned; listeners are added only to those that are
            // present.
            if (About != null)
            {
                About.onClick.AddListener(() =>
                {
                    AboutPanel.SetActive(true);
                });
            }
            if (AboutOK != null)
            {
                AboutOK.onClick.AddListener(() =>
                {
                    AboutPanel.SetActive(false);
                });
            }
            
            
            // An isolated environment grants multiplayer without asking the server. Otherwise the
            // user's info decides, and when that is false the polling coroutine takes over.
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

        IEnumerator MultiplayerRequestControl()
        {
            // The id is read once, so the loop keeps polling for the same user even if UserInfo
            // changes.
            var userId = _appConfig.UserInfo.Id;
            bool prevRequestBool = false;
            bool requestBool = false;

            // Each round asks for permission, then, if refused, asks for the request status, then
            // waits ten real-time seconds (unaffected by Time.timeScale) before the next round.
            while (!_hasMultiplayerPermission)
            {
                var www = ApiManager.GetMultiplayerPermissionInfo(userId);
                yield return www;
                // bool.TryParse sets the flag to false when the reply is not a boolean, so an
                // error reply counts as no permission.
                bool.TryParse(www.text, out _hasMultiplayerPermission);

                if (_hasMultiplayerPermission)
                {
                    MultiPlayer.interactable = true;
                    NoMultiplayerImage.SetActive(false);
                    yield break;
                }
                else
                {
                    var wwwApp = ApiManager.GetMultiplayerRequestInfo(userId);
                    yield return wwwApp;
                    bool.TryParse(wwwApp.text, out requestBool);

                    // From here on the hover handler may show the request panel.
                    _multiplayerPermissionQueryFinished = true;

                    // The flag is overwritten only when the server's answer differs from the
                    // previous round's. Example: after a click the flag is true locally; while the
                    // server still says false, the same as last round, the local true is kept;
                    // once the server says true, prev becomes true as well.
                    if (prevRequestBool != requestBool)
                    {
                        _wasMultiplayerPermissionRequested = requestBool;
                        prevRequestBool = requestBool;
                    }
                }
                yield return new WaitForSecondsRealtime(10f);
            }
        }

        public void MultiplayerButtonOnPointerEnter()
        {
            // Before the first poll finishes, or once permission exists, the panel is hidden
            // instead.
            if (_multiplayerPermissionQueryFinished && !_hasMultiplayerPermission)
            {
                // Once a request is pending, the button is shown disabled so it can't be sent
                // twice.
                var state = _wasMultiplayerPermissionRequested ? MainMenuInformationPanel.ButtonState.NotInteractable : 
                    MainMenuInformationPanel.ButtonState.Visible;

                var text = _wasMultiplayerPermissionRequested ?
                    Localizer.Instance.GetString(StringId.MultiplayerPermissionRequested) :
                    Localizer.Instance.GetString(StringId.MultiplayerAccessRequestText);

                // The localized request-via string becomes the panel's main text, and the text
                // chosen above becomes the button label.
                InformationPanel.Show(Localizer.Instance.GetString(StringId.MultiPlayerRequestViaGreek),
                    state,
                    text,
                    () =>
                    {
                        // The flag is set and the handler called again so the panel redraws at
                        // once with a disabled button. Then the request is posted with the user's
                        // email and an empty second argument.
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
            // The reports text is formatted with the reports save folder, and the panel shows no
            // button.
            InformationPanel.Show(Localizer.Instance.GetString(StringId.MainMenuReportsPanelContent, KarmaUtils.ReportsSaveDir),
                MainMenuInformationPanel.ButtonState.Hidden);
        }

        public void SinglePlayerButtonsOnPointerEnter()
        {
            InformationPanel.Hide();
        }
	}
}
