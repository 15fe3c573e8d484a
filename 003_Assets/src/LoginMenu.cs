/*
 * Drives the login scene as a Photon callback behaviour. Awake builds the view and subscribes to
 * its login and quit events, and Update forwards each frame to the view. A login click starts a
 * coroutine that requests user data, maps the JSON to UserInfo, and checks email confirmation and
 * trial days. On success it stores the user in the shared app config, persists the remember
 * choice, creates a session and loads the main menu. In IsolatedEnvironment mode no request is
 * made and TestUser is used, and unconfirmed accounts trigger a confirmation mail limited to one
 * per 120 seconds.
 */
using System;
using System.Collections;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using LitJson;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

public class LoginMenu : Photon.PunBehaviour {
    LoginMenuView       _loginMenuView;
    ApplicationConfig   _appConfig;

    #region Editor Fields
    [Header( "ETZ Things" )]
    public Transform LoginMenuCanvas;
    public GameObject LoginPanel;
    public GameObject ExpirePanel;
    public GameObject ErrorPanel;
    public UnityEngine.UI.Text ErrorMessage;

    #endregion

    /// <summary>
    /// Starts at -500 so the first mail passes the 120-second gap check even right after startup: 0
    /// − (−500) = 500, which is at least 120.
    /// </summary>
    private float lastConfirmationMailSent = -500;

    #region Unity Callbacks

    /// <summary>
    /// Builds a new instance on each read. The login coroutines use it whenever no user was parsed.
    /// </summary>
    private UserInfo TestUser {
        get { return new UserInfo {Email = "test@test", Id = "80693942-f0cd-4488-9eed-822012626c28", Name = "test", Surname = "user", EmailConfirmed = true, TrialDaysLeft = 999, HasMultiplayerPermission = false}; }
    }

    /// <summary>
    /// Awake creates and subscribes the view before Start calls OnConnected on it.
    /// </summary>
    private void Awake() {
        _appConfig                             =  InterLevelData.AppConfig;
        _loginMenuView                         =  new LoginMenuView(LoginMenuCanvas);
        _loginMenuView.OnLoginClick            += OnLoginClick;
        _loginMenuView.OnQuitClick             += OnQuitClick;
    }

    private void Start() {
        _loginMenuView.OnConnected();
        LoginPanel.SetActive(true);
    }

    private void Update() {
        _loginMenuView.Update();
    }

    #endregion

    #region Button Callbacks

    private void OnLoginClick( string userName , string password ) {
        StartCoroutine(DoLoginCoroutine(userName , password));
    }

    /// <summary>
    /// Disconnects from Photon first if connected, then quits the application.
    /// </summary>
    private void OnQuitClick() {
        if ( PhotonNetwork.connected ) {
            PhotonNetwork.Disconnect();
        }
        Application.Quit();
    }

    #endregion

    #region Enumerators

    IEnumerator CheckExpiration() {
        var wwwExpiration = ApiManager.GetExpiration();
        yield return wwwExpiration;

        if ( !String.IsNullOrEmpty(wwwExpiration.error) ) {
            ErrorPanel.SetActive(true);
            ErrorMessage.text = wwwExpiration.error;
            Debug.LogError(wwwExpiration.error);
        }
        else {
            bool isShowExpirationPanel = bool.Parse(wwwExpiration.text);
            LoginPanel.SetActive(isShowExpirationPanel);
            ExpirePanel.SetActive(isShowExpirationPanel == false);
        }
    }

    /// <summary>
    /// In isolated mode the coroutine waits one frame and never creates wwwLogin. quickLogin
    /// short-circuits the error check below so the null handle is not read.
    /// </summary>
    IEnumerator DoLoginCoroutine( string userName , string password ) {
        var  wwwLogin   = (WWW) null;
        bool quickLogin = false;

        if ( _appConfig.IsolatedEnvironment ) {
            quickLogin = true;
            yield return null;
        }
        else {
            wwwLogin = ApiManager.GetUserData(userName , password);
            yield return wwwLogin;
        }

        if ( quickLogin || String.IsNullOrEmpty(wwwLogin.error) ) {
            var resultUser = ( UserInfo ) null;

            if ( !_appConfig.IsolatedEnvironment ) {
                var resultJson = JsonMapper.ToObject(wwwLogin.text);
                resultUser = JsonMapper.ToObject <UserInfo>(resultJson.ToJson());
            }

            // resultUser stays null in isolated mode, and also when the JSON maps to nothing; in
            // both cases TestUser takes its place.
            if ( resultUser == null ) {
                resultUser = TestUser;
            }

            if ( resultUser.EmailConfirmed ) {
                // Zero days left still logs in, while negative values are rejected. Under five
                // days a warning shows TrialDaysLeft + 1, so 3 days left is shown as 4.
                if ( resultUser.TrialDaysLeft >= 0 ) {
                    Debug.Log("Demo time left: " + resultUser.TrialDaysLeft + " day(s)");

                    if ( resultUser.TrialDaysLeft < 5 ) {
                        KarmaUtils.ShowPopup(Localizer.Instance.GetString(StringId.UI_ExpirationWarningTitle) ,
                                             Localizer.Instance.GetString(StringId.UI_ExpirationWarningMessage , resultUser.TrialDaysLeft + 1) ,
                                             Localizer.Instance.GetString(StringId.Ok) ,
                                             null);
                    }

                    _loginMenuView.OnLoginResult(true , string.Empty , resultUser);
                    _appConfig.UserInfo = resultUser;
                    Debug.Log("UserInfo set : " + _appConfig.UserInfo.Name);
                    // Only the username is kept, and the password key is always written empty. The
                    // panel view reads the "username" key when it is next constructed.
                    if ( _loginMenuView.IsRememberMe ) {
                        PlayerPrefs.SetString("username" , userName);
                        PlayerPrefs.SetString("password" , string.Empty);
                    }
                    else {
                        PlayerPrefs.SetString("username" , string.Empty);
                        PlayerPrefs.SetString("password" , string.Empty);
                    }

                    PlayerPrefs.Save();
                    KarmaAnalytics.SetUserId(resultUser.Id);
                    // The scene loads only from CreateSession's callback, after the analytics user
                    // id has been set.
                    StartCoroutine(KarmaUtils.CreateSession(_appConfig.UserInfo.Id , () => {
                        KarmaNetwork.LoadLevel("MainMenuScene");
                    }));
                }
                else {
                    _loginMenuView.OnLoginResult(false , Localizer.Instance.GetString(StringId.UI_DemoTimeExceeded) , null);
                }
            }
            else {
                SendConfirmationMail(resultUser.Id);
                _loginMenuView.OnLoginResult(false , Localizer.Instance.GetString(StringId.UI_PleaseConfirmEmailAdress) , null);
            }
        }
        else {
            _loginMenuView.OnLoginResult(false , wwwLogin.error , null);
        }

    }

    /// <summary>
    /// The request is created before the isolated check. Unlike the email path there is no trial
    /// check, and the scene loads directly without creating a session.
    /// </summary>
    IEnumerator DoFBLoginCoroutine( string userName ) {
        var  wwwLogin   = ApiManager.CheckUserData(userName);
        bool quickLogin = false;

        if ( _appConfig.IsolatedEnvironment ) {
            quickLogin = true;
            yield return null;
        }
        else {
            yield return wwwLogin;
        }

        if ( quickLogin || String.IsNullOrEmpty(wwwLogin.error) ) {
            var resultUser = ( UserInfo ) null;

            if ( !_appConfig.IsolatedEnvironment ) {
                var resultJson = JsonMapper.ToObject(wwwLogin.text);
                resultUser = JsonMapper.ToObject <UserInfo>(resultJson.ToJson());
            }
            if(resultUser == null) {
                resultUser = TestUser;
            }

            if ( resultUser.EmailConfirmed ) {
                
                _loginMenuView.OnLoginFBResult(true , string.Empty , resultUser);
                _appConfig.UserInfo = resultUser;
                Debug.Log("UserInfo set : " + _appConfig.UserInfo.Name);
                KarmaNetwork.LoadLevel("MainMenuScene");

            }
            else {
                SendConfirmationMail(resultUser.Id);
                _loginMenuView.OnLoginFBResult(false ,  Localizer.Instance.GetString(StringId.UI_PleaseConfirmEmailAdress) , null);
            }
        }
        else {
            _loginMenuView.OnLoginFBResult(false , wwwLogin.error , null);
        }

    }

    #endregion

    #region Override

    /// <summary>
    /// Photon connection callbacks are passed straight to the view.
    /// </summary>
    public override void OnJoinedLobby() {
        _loginMenuView.OnConnected();
    }

    public override void OnDisconnectedFromPhoton() {
        _loginMenuView.OnDisconnected();
    }

    #endregion

    #region ConfirmationMail Sender

    /// <summary>
    /// Skips sending if fewer than 120 real-time seconds have passed since the last send. The
    /// timestamp is set before the request completes, so a failed send also blocks the next 120
    /// seconds.
    /// </summary>
    void SendConfirmationMail( string userId ) {
        ( ( Action ) ( () => {
            if ( Time.realtimeSinceStartup - lastConfirmationMailSent < 120 ) return;
            lastConfirmationMailSent = Time.realtimeSinceStartup;
            CoroutineStarter.StartCoroutine(SendConfirmationMail(ApiManager.SendConfirmationMail(userId)));
        }) )();
    }

    /// <summary>
    /// Waits for the request on the shared coroutine runner and only logs the outcome.
    /// </summary>
    IEnumerator SendConfirmationMail( WWW sendHandler ) {
        yield return sendHandler;
        if ( String.IsNullOrEmpty(sendHandler.error) ) {
            Debug.Log("Confirmation mail sent successfully");
        }
        else {
            Debug.Log(sendHandler.error);
        }
    }

    #endregion
}
