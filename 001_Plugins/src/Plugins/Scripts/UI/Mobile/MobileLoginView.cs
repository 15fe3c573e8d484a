/*
 * Drives a portrait-only mobile login screen and moves a successful user on to the menu scene. A
 * password or external sign-in leads to LoginCoroutine, which either fetches user data from
 * ApiManager or, in an isolated environment, uses a built-in user. The result is checked for
 * e-mail confirmation and remaining trial days, then passed to OnLoginResult. OnLoginResult either
 * restores the orientation and loads the menu after user progress arrives, or shows a sliding
 * warning. The login button stays disabled from the start of LoginCoroutine until OnLoginResult
 * runs, and the remembered e-mail is kept in PlayerPrefs.
 */
using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Managers;
using DG.Tweening;
using LitJson;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class MobileLoginView : MonoBehaviour
    {
        /// <summary>
        /// Each read builds a new UserInfo. LoginCoroutine falls back to it when the environment is
        /// isolated or the parsed reply is null; its large TrialDaysLeft passes the trial checks
        /// without the low-days popup.
        /// </summary>
        private UserInfo TestUser
        {
            get
            {
                return new UserInfo
                {
                    Email = "test@test",
                    Id = "80693942-f0cd-4488-9eed-822012626c28",
                    Name = "test",
                    Surname = "user",
                    EmailConfirmed = true,
                    TrialDaysLeft = 999,
                    HasMultiplayerPermission = false
                };
            }
        }

        [SerializeField]
        private InputField _userNameField;
        [SerializeField]
        private InputField _passwordField;
        [SerializeField]
        private Button _loginButton;
        [SerializeField]
        private Toggle _rememberMeToggle;
        [SerializeField]
        private Button _forgotPasswordButton;
        [SerializeField]
        private GameObject _blackScreen;

        [Header("Warning Things")]
        [SerializeField]
        private RectTransform _warning;
        [SerializeField]
        private Text _warningText;

        [Header("ExternalLogin")]
        [SerializeField]
        private Button _googleLoginButton;
        [SerializeField]
        private Button _facebookLoginButton;

        /// <summary>
        /// Time of the last confirmation mail, in realtimeSinceStartup seconds. It starts at zero,
        /// so no mail goes out until 120 seconds after startup.
        /// </summary>
        private float _lastConfirmationMailSent;
        /// <summary>
        /// Orientation in effect before Start forced portrait; it is put back only on a successful
        /// login.
        /// </summary>
        private UnityEngine.ScreenOrientation _defaultOrientation;
        /// <summary>
        /// Current warning animation, kept so a new warning can kill it before starting its own.
        /// </summary>
        private Sequence _warningSequence;

        private void Start()
        {
            _defaultOrientation = Screen.orientation;
            Screen.orientation = UnityEngine.ScreenOrientation.Portrait;

            _warning.gameObject.SetActive(false);
            _blackScreen.SetActive(false);
            _loginButton.onClick.AddListener(() =>
            {
                StartCoroutine(LoginCoroutine(_userNameField.text, _passwordField.text));
            });
            _forgotPasswordButton.onClick.AddListener(() =>
            {
                Application.OpenURL("http://portal.example/Account/ForgotPassword");
            });

            // Only the e-mail is remembered; the password is typed at each login.
            var usname = PlayerPrefs.GetString("username");
            if (!string.IsNullOrEmpty(usname))
            {
                _userNameField.text = usname;
                _rememberMeToggle.isOn = true;
            }
            _rememberMeToggle.onValueChanged.AddListener((toogle) =>
            {
                if (!toogle)
                {
                    PlayerPrefs.SetString("username", string.Empty);
                    PlayerPrefs.SetString("password", string.Empty);
                }
            });
        }

        /// <summary>
        /// Disables the login button at once so a second tap cannot start a parallel login.
        /// OnLoginResult re-enables it on every path that reaches it.
        /// </summary>
        private IEnumerator LoginCoroutine(string userName, string password, bool isExternalLogin = false)
        {
            WWW wwwLogin = null;
            bool quickLogin = false;
            var appConfig = InterLevelData.AppConfig;
            _loginButton.interactable = false;

            // Isolated mode makes no request, so wwwLogin stays null and quickLogin lets the
            // success branch run on the test user.
            if (appConfig.IsolatedEnvironment)
            {
                quickLogin = true;
                yield return null;
            }
            else
            {
                wwwLogin = isExternalLogin
                    ? ApiManager.GetExternalUserData(userName)
                    : ApiManager.GetUserData(userName, password);
                yield return wwwLogin;
            }

            if (quickLogin || string.IsNullOrEmpty(wwwLogin.error))
            {
                UserInfo userInfo = null;
                if (!appConfig.IsolatedEnvironment)
                {
                    // The reply is parsed to JsonData and serialized again before being mapped to
                    // UserInfo.
                    JsonData data = JsonMapper.ToObject(wwwLogin.text);
                    userInfo = JsonMapper.ToObject<UserInfo>(data.ToJson());
                }

                if (userInfo == null)
                {
                    userInfo = TestUser;
                }

                if (userInfo.EmailConfirmed)
                {
                    if (userInfo.TrialDaysLeft >= 0)
                    {
                        Debug.Log("Demo time left: " + userInfo.TrialDaysLeft + " day(s)");
                        // The popup shows one day more than TrialDaysLeft: with 0 days left it
                        // reports 1, with 4 it reports 5.
                        if (userInfo.TrialDaysLeft < 5)
                        {
                            KarmaUtils.ShowPopup(Localizer.Instance.GetString(StringId.ImportantNotice),
                                Localizer.Instance.GetString(StringId.DemoModeLeftMessage, userInfo.TrialDaysLeft + 1),
                                Localizer.Instance.GetString(StringId.Ok), null);
                        }

                        _blackScreen.SetActive(true);
                        // Waits one frame so the black screen is drawn before the scene switch
                        // begins.
                        yield return null;
                        OnLoginResult(true, string.Empty, userInfo);
                        appConfig.UserInfo = userInfo;
                        Debug.Log("UserInfo set : " + appConfig.UserInfo.Name);
                        // Only the e-mail is ever written, and the password key is blanked on both
                        // branches.
                        if (_rememberMeToggle.isOn)
                        {
                            PlayerPrefs.SetString("username", userName);
                            PlayerPrefs.SetString("password", string.Empty);
                        }
                        else
                        {
                            PlayerPrefs.SetString("username", string.Empty);
                            PlayerPrefs.SetString("password", string.Empty);
                        }

                        PlayerPrefs.Save();
                        KarmaAnalytics.SetUserId(userInfo.Id);
                        // The session request runs on this component, so it ends if the object is
                        // destroyed by the scene load.
                        StartCoroutine(KarmaUtils.CreateSession(appConfig.UserInfo.Id, null));

                    }
                    else
                    {
                        // A negative TrialDaysLeft means the trial is over; any active external
                        // sign-in is also signed out so the provider session does not outlive the
                        // refused login.
                        OnLoginResult(false, Localizer.Instance.GetString(StringId.DemoEndedLoginMsg), null);
                        if (InterLevelData.ActiveExternalLoginManager != null)
                        {
                            InterLevelData.ActiveExternalLoginManager.SignOut();
                        }
                    }
                }
                else
                {
                    SendConfirmationMail(userInfo.Id);
                    OnLoginResult(false, Localizer.Instance.GetString(StringId.LoginWithEmailConfirm), null);
                    if (InterLevelData.ActiveExternalLoginManager != null)
                    {
                        InterLevelData.ActiveExternalLoginManager.SignOut();
                    }
                }
            }
            else
            {
                OnLoginResult(false, wwwLogin.error, null);
                if (InterLevelData.ActiveExternalLoginManager != null)
                {
                    InterLevelData.ActiveExternalLoginManager.SignOut();
                }
            }
        }

        /// <summary>
        /// Success hands the user to KarmaUtils.GetUserProgress and loads MobileMenuScene from its
        /// callback. Failure turns known network errors into localized text before showing it.
        /// </summary>
        private void OnLoginResult(bool success, string message, UserInfo info)
        {
            if (success)
            {
                Screen.orientation = _defaultOrientation;
                StartCoroutine(KarmaUtils.GetUserProgress(info, () => { SceneManager.LoadScene("MobileMenuScene"); }));
            }
            else
            {
                // show error dialog, custom made
                if (message.Contains("404"))
                {
                    message = Localizer.Instance.GetString(StringId.ErrorNoSever);
                }
                else if (message.Contains("Failed to connect"))
                {
                    message = Localizer.Instance.GetString(StringId.ErrorConnectionTimeout);
                }

                ShowWarning(message);
            }
            _loginButton.interactable = true;
        }

        private void SendConfirmationMail(string userId)
        {
            // Throttles mails to one per 120 seconds: a call at 130 s after an earlier one at 20 s
            // sends, and a call at 100 s is skipped.
            if (Time.realtimeSinceStartup - _lastConfirmationMailSent >= 120f)
            {
                _lastConfirmationMailSent = Time.realtimeSinceStartup;
                // Runs on CoroutineStarter rather than this component, so the request is not tied
                // to this view's lifetime.
                CoroutineStarter.StartCoroutine(SendConfirmationMail(ApiManager.SendConfirmationMail(userId)));
            }
        }

        public void ShowWarning(string message)
        {
            // Killing the old sequence stops its OnComplete from hiding the new warning partway
            // through.
            if (_warningSequence != null)
            {
                _warningSequence.Kill();
            }

            _warningText.text = message;
            _warning.gameObject.SetActive(true);
            // Rebuilds the layout now so the panel has its size for the new text before it moves.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_warning);

            _warningSequence = DOTween.Sequence();
            // Slides in from -400 to 0 over one second, waits three seconds, slides back over one
            // second, then deactivates, about five seconds in all.
            _warning.anchoredPosition = (Vector2.down * 400);
            _warningSequence.Append(_warning.DOAnchorPosY(0, 1));
            _warningSequence.Append(_warning.DOAnchorPosY(-400, 1).SetDelay(3)).OnComplete(
                () => _warning.gameObject.SetActive(false));
        }

        /// <summary>
        /// Waits for the request and only logs the outcome; nothing is shown to the user.
        /// </summary>
        private IEnumerator SendConfirmationMail(WWW sendHandler)
        {
            yield return sendHandler;
            Debug.Log(string.IsNullOrEmpty(sendHandler.error)
                ? "Confirmation mail sent successfully"
                : sendHandler.error);
        }

        /// <summary>
        /// Entry point for the Google and Facebook flows: a successful result continues the login,
        /// and a failed one shows its message as a warning.
        /// </summary>
        public void DoExternalLogin(ExternalLoginResult result)
        {
            if (result.Status)
            {
                CoroutineStarter.StartCoroutine(ExternalLogin(result.Info));
            }
            else
            {
                ShowWarning(result.Message);
            }
        }

        /// <summary>
        /// Sends the provider data first, then reuses LoginCoroutine's external path with the
        /// e-mail and an empty password to fetch the user record.
        /// </summary>
        private IEnumerator ExternalLogin(ExternalLoginInfo info)
        {
            WWW login = ApiManager.ExternalLogin(info);
            yield return login;

            CoroutineStarter.StartCoroutine(LoginCoroutine(info.Email, string.Empty, true));
        }
    }

    /// <summary>
    /// Result passed to DoExternalLogin: Status picks the path, Info is used on success and Message
    /// on failure.
    /// </summary>
    public class ExternalLoginResult
    {
        public bool Status { get; set; }
        public ExternalLoginInfo Info { get; set; }
        public string Message { get; set; }
    }
}
