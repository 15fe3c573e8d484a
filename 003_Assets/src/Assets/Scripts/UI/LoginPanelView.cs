/*
 * Wraps a login panel's Unity UI hierarchy. The constructor finds child transforms by name, fills
 * labels and placeholders with localized strings, restores a saved username from PlayerPrefs, and
 * wires button and input listeners. A login or Facebook click locks the controls and switches the
 * cursor to loading mode, then raises an event. The owner answers through OnLoginResult or
 * OnLoginFBResult, which unlock the controls and show a translated error. The owner must call
 * Update every frame for the Return and Tab keys, and two empty-field flags shared by the change
 * handlers drive the remember toggle.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI {
    public class LoginPanelView {
        #region slots

        /// <summary>
        /// Raised with the typed username and password once the local check passes. The subscriber
        /// has to call OnLoginResult later, because the controls stay disabled until then.
        /// </summary>
        public event Action <string , string> OnLoginClick;
        public event Action                   OnFacebookLogoutClick;
        /// <summary>
        /// Raised with no arguments after the loading logo is shown. OnLoginFBResult hides the logo
        /// again and unlocks the controls.
        /// </summary>
        public event Action                   OnFacebookLoginClick;
        /// <summary>
        /// Raised after the quit handler disables the controls. Nothing in this class enables them
        /// again afterwards.
        /// </summary>
        public event Action                   OnQuitClick;

        #endregion
        private readonly Transform _panelTransform;
        private readonly Transform _bottomContainer;
        private readonly Transform _loadingTransform;
        private readonly Transform _bottomRightContainer;
        private readonly Transform _bottomMiddleContainer;
        private readonly Transform _userNameContainer;
        private readonly Transform _passwordContainer;
        private readonly InputField _userNameInputField;
        private readonly InputField _passwordInputField;
        private readonly Text _loginErrorText;
        private readonly Text _passwordErrorText;
        private readonly Toggle _rememberToggle;
        private readonly Button _loginButton;
        private readonly Button _quitButton;
        private readonly Button _facebookLoginButton;
        private readonly Button _forgotPasswordButton;
        private readonly Button _registerButton;
        /// <summary>
        /// SetActive reads this to decide on auto-login, and the owner reads it to decide whether
        /// to keep the username.
        /// </summary>
        public bool IsRememberMe { get { return _rememberToggle.isOn; } }

        /// <summary>
        /// Each flag records whether its field is blank after trimming. The remember toggle is
        /// switched on only when both are false, and both start true so the toggle is never forced
        /// on before any input.
        /// </summary>
        private bool _isPasswordEmpty = true;
        private bool _isUserNameEmpty = true;

        /// <summary>
        /// Holds the Tab cycle. Update dequeues the front field, focuses it and puts it back at the
        /// end. Because the password field is enqueued first, the first Tab lands on the password
        /// field, the next on the username field, and so on.
        /// </summary>
        private readonly Queue <InputField> _inputFields = new Queue <InputField>();

        public LoginPanelView( Transform panelTransform ) {
            _panelTransform         = panelTransform;
            // The loading logo is a sibling of the panel under the same parent, so the lookup
            // starts from the parent.
            _loadingTransform       = _panelTransform.parent.transform.Find("SolravanLoadingLogo");
            // These Find calls are chained, so a renamed or missing child yields null and the next
            // call throws. The scene names must match these strings.
            _bottomContainer        = panelTransform.Find("Container").Find("BottomContainer");
            _bottomMiddleContainer  = _bottomContainer.Find("Middle");
            _bottomRightContainer   = _bottomContainer.Find("Right");
            _userNameContainer      = _bottomMiddleContainer.Find("UserName");
            _passwordContainer      = _bottomMiddleContainer.Find("Password");
            var usernameTitleText = _userNameContainer.Find("Title").GetComponent <Text>();
            var passwordTitleText = _passwordContainer.Find("Title").GetComponent <Text>();
            usernameTitleText.text = Localizer.Instance.GetString(StringId.Email);
            passwordTitleText.text = Localizer.Instance.GetString(StringId.PASSWORD);
            _userNameInputField = _userNameContainer.Find("InputField").GetComponent <InputField>();
            _passwordInputField = _passwordContainer.Find("InputField").GetComponent <InputField>();
            // These listeners are attached before the saved username is written below, so that
            // write also runs OnUserNameChanged.
            _userNameInputField.onValueChanged.AddListener(OnUserNameChanged);
            _passwordInputField.onValueChanged.AddListener(OnPasswordChanged);
            _inputFields.Enqueue(_passwordInputField);
            _inputFields.Enqueue(_userNameInputField);

            (_userNameInputField.placeholder as Text).text = Localizer.Instance.GetString( StringId.UI_EmailPlaceholder);
            (_passwordInputField.placeholder as Text).text = Localizer.Instance.GetString(StringId.UI_PasswordPlaceholder);

            _rememberToggle = _bottomRightContainer.Find("RememberToggle").GetComponent <Toggle>();
            Text urememberMyEmailText = _rememberToggle.transform.Find("Label").GetComponent <Text>();
            urememberMyEmailText.text = Localizer.Instance.GetString(StringId.RememberMe);

            _loginErrorText    = _bottomMiddleContainer.Find("LoginErrorText").GetComponent <Text>();
            _passwordErrorText = _bottomMiddleContainer.Find("PasswordErrorText").GetComponent <Text>();
            // Only the e-mail is remembered; the password is typed at each login.
            var savedUserName = PlayerPrefs.GetString("username" , string.Empty);
            // With a saved name, the field is filled and its flag cleared, and the toggle keeps
            // its scene state. Without one, the toggle is forced off so SetActive will not
            // auto-submit.
            if ( !string.IsNullOrEmpty(savedUserName) ) {
                _isUserNameEmpty       = false;
                _userNameInputField.text = savedUserName;
            }
            else {
                _isPasswordEmpty      = true;
                _isUserNameEmpty      = true;
                _rememberToggle.isOn = false;
            }

            _loginButton = _bottomMiddleContainer.Find("Button_Login").GetComponent <Button>();
            _loginButton.onClick.AddListener(OnLoginButtonClicked);
            _facebookLoginButton = _bottomMiddleContainer.Find("LoginWithFacebook").GetComponent<Button>();
            _facebookLoginButton.onClick.AddListener(OnFacebookLoginButtonClicked);

            Text loginButtonLabel = _loginButton.transform.Find("Text").GetComponent <Text>();
            loginButtonLabel.text = Localizer.Instance.GetString(StringId.SIGN_IN);
            // The general error line starts hidden and only the two result methods show it. The
            // blank-password message is a separate text that OnLoginButtonClicked toggles.
            _loginErrorText.gameObject.SetActive(false);
            _forgotPasswordButton      = _bottomRightContainer.Find("ForgotPasswordButton").GetComponent <Button>();
            _forgotPasswordButton.GetComponentInChildren <Text>().text = Localizer.Instance.GetString(StringId.UI_ForgotPasswordText);
            _forgotPasswordButton.onClick.AddListener(OnForgotPasswordButtonPressed);
            _registerButton            = _bottomMiddleContainer.Find("RegisterButton").GetComponent <Button>();
            _registerButton.GetComponentInChildren <Text>().text = Localizer.Instance.GetString(StringId.UI_DontHaveAccount);
            _registerButton.onClick.AddListener(OnRegisterButtonPressed);
            _quitButton = _bottomMiddleContainer.Find("Button_Quit").GetComponent <Button>();
            // Quitting locks the same controls as a login attempt, so no further input is taken
            // while the owner shuts down.
            _quitButton.onClick.AddListener(() => {
                _loginButton.interactable = false;
                _quitButton.interactable = false;
                _userNameInputField.interactable  = false;
                _passwordInputField.interactable  = false;
                KarmaCursor.LoadingMode          = true;
                _loginErrorText.text             = string.Empty;
                if(OnQuitClick != null)
                    OnQuitClick();
                
            });
            Text quitButtonLabel = _quitButton.transform.Find("Text").GetComponent <Text>();
            quitButtonLabel.text = Localizer.Instance.GetString(StringId.Quit);
        }

        private void OnLoginButtonClicked() {

            // Unless IsolatedEnvironment is set, a blank or whitespace-only password stops here.
            // The password error is shown and nothing is disabled. In isolated mode an empty
            // password goes through.
            if ( !InterLevelData.AppConfig.IsolatedEnvironment && string.IsNullOrEmpty(_passwordInputField.text.Trim()) ) {
                _passwordErrorText.gameObject.SetActive(true);
                return;
            }

            _passwordErrorText.gameObject.SetActive(false);
            // The login button is disabled before the event is raised. Update's Return check and
            // repeated clicks then cannot start a second attempt until a result arrives.
            _loginButton.interactable = false;
            _quitButton.interactable  = false;
            _userNameInputField.interactable  = false;
            _passwordInputField.interactable  = false;
            KarmaCursor.LoadingMode            = true;
            _loginErrorText.text               = string.Empty;
            
            // The raw text is sent, including any surrounding spaces that the check above trimmed
            // only for the test.
            var userId   = _userNameInputField.text;
            var password = _passwordInputField.text;

            if(OnLoginClick != null)
                OnLoginClick(userId , password);
        }

        private void OnFacebookLoginButtonClicked()
        {
            // Unlike the email path, this path shows the loading logo and skips the password
            // check.
            _loadingTransform.gameObject.SetActive(true);
            _loginButton.interactable = false;
            _quitButton.interactable = false;
            _userNameInputField.interactable = false;
            _passwordInputField.interactable = false;
            KarmaCursor.LoadingMode = true;
            _loginErrorText.text = string.Empty;
            
            if(OnFacebookLoginClick != null)
                OnFacebookLoginClick();
        }

        /// <summary>
        /// Showing the panel while the remember toggle is on invokes the login button's onClick,
        /// which runs OnLoginButtonClicked at once. In a non-isolated setup with a blank password,
        /// this only shows the password error.
        /// </summary>
        public void SetActive( bool isActive ) {
            _panelTransform.gameObject.SetActive(isActive);
            if ( isActive && IsRememberMe ) {
                _loginButton.onClick.Invoke();
            }
        }

        /// <summary>
        /// succ is not read; the controls are unlocked in every case. An empty message leaves the
        /// error line untouched. Otherwise, text containing "404" becomes the localized
        /// no-connection string, and text containing "Failed to connect" becomes the
        /// server-unreachable string; anything else is shown verbatim. For example, "404 Not Found"
        /// is shown as the no-connection text.
        /// </summary>
        public void OnLoginResult( bool succ , string message ) {
            _loginButton.interactable = true;
            _quitButton.interactable = true;
            _userNameInputField.interactable  = true;
            _passwordInputField.interactable  = true;
            KarmaCursor.LoadingMode            = false;
            if ( !string.IsNullOrEmpty(message) ) {

                if ( message.Contains("404") )
                {
                    message = Localizer.Instance.GetString(StringId.UI_NoInternetConnection);
                }
                else if (message.Contains("Failed to connect"))
                {
                    message = Localizer.Instance.GetString(StringId.UI_CouldNotConnectServer);
                }

                _loginErrorText.text = message;
                _loginErrorText.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Works like OnLoginResult, but also hides the loading logo. Here "404" maps to the
        /// Facebook-account-not-found text instead of no connection.
        /// </summary>
        public void OnLoginFBResult(bool succ, string message)
        {
            _loginButton.interactable = true;
            _quitButton.interactable = true;
            _userNameInputField.interactable = true;
            _passwordInputField.interactable = true;
            KarmaCursor.LoadingMode = false;
            _loadingTransform.gameObject.SetActive(false);
            if (!string.IsNullOrEmpty(message) )
            {
                
                if ( message.Contains("404") )
                {
                    message = Localizer.Instance.GetString(StringId.UI_FacebookAccountNotFound);
                }
                else if ( message.Contains("Failed to connect") )
                {
                    message = Localizer.Instance.GetString(StringId.UI_CouldNotConnectServer);
                }

                _loginErrorText.text = message;
                _loginErrorText.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Opens the account page in the system browser and does not touch the panel state.
        /// </summary>
        public void OnForgotPasswordButtonPressed()
        {
            Application.OpenURL("http://solravan.com/Account/ForgotPassword");
        }

        public void OnRegisterButtonPressed()
        {
            Application.OpenURL("http://solravan.com/Account/Register");
        }

        /// <summary>
        /// Return submits only while the login button is interactable and Time.timeScale is above
        /// zero, so it is ignored during a pending attempt or a pause. The Tab branch has no such
        /// check.
        /// </summary>
        public void Update() {
            if ( Input.GetKeyDown(KeyCode.Return) && _loginButton.interactable && Time.timeScale > 0 ) {
                OnLoginButtonClicked();
            }
            if ( Input.GetKeyDown(KeyCode.Tab) ) {
                var knownInput = _inputFields.Dequeue();
                knownInput.ActivateInputField();
                knownInput.Select();
                _inputFields.Enqueue(knownInput);
            }
        }


        /// <summary>
        /// arg0 is ignored; the field's current text is re-read and trimmed. Clearing the field
        /// turns the toggle off. Filling it while the password flag is already false turns the
        /// toggle on, for example when a saved username is loaded and a password was typed first.
        /// </summary>
        private void OnUserNameChanged( string arg0 ) {
            var userName = _userNameInputField.text.Trim();
            if ( string.IsNullOrEmpty(userName) ) {
                _isUserNameEmpty = true;
                _rememberToggle.isOn = false;
            } else {
                _isUserNameEmpty = false;
                if ( !_isPasswordEmpty ) {
                    _rememberToggle.isOn = true;
                }
            }
        }

        /// <summary>
        /// Mirrors OnUserNameChanged with the roles swapped. Typing the first password character
        /// after a restored username turns the toggle on.
        /// </summary>
        private void OnPasswordChanged( string arg0 ) {
            var password = _passwordInputField.text.Trim();
            if ( string.IsNullOrEmpty(password) ) {
                _isPasswordEmpty     = true;
                _rememberToggle.isOn = false;
            } else {
                _isPasswordEmpty = false;
                if ( !_isUserNameEmpty ) {
                    _rememberToggle.isOn = true;
                }
            }
        }
    }
}
