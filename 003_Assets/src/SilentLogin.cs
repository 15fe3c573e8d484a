/*
 * Handles first-run sign-in from a form with email, name and surname. FirstLogin checks the
 * fields, saves them in PlayerPrefs and starts an external login. ExternalLogin waits for that API
 * call and then runs LoginCoroutine, which fetches user data or, in an isolated environment, uses
 * a fixed local test user. The user must have a confirmed email and a non-negative trial count
 * before OnLoginResult loads the user's progress and then the mobile menu scene. Failures show a
 * message and hide the loading screen, and some of them also sign out the external login manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.SceneManagement;

using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine.UI;
using LitJson;

public class SilentLogin : MonoBehaviour
{

    public Text UserMail;
    public Text UserName;
    public Text UserSur;
    public Text ErrorText;
    public Toggle PrivacyPolicy;
    public Button SubmitButton;
    public GameObject LoadingScreen;

    /// <summary>
    /// A new instance is built on each read.
    /// </summary>
    private UserInfo TestUser
    {
        get
        {
            return new UserInfo()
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

    private IEnumerator LoginCoroutine(string userName, string password, bool isExternalLogin = false)
    {
        WWW wwwLogin = null;
        var quickLogin = false;
        var appConfig = InterLevelData.AppConfig;
        // In an isolated environment no request is sent and wwwLogin stays null; setting
        // quickLogin makes the check below skip reading wwwLogin.error.
        if (appConfig.IsolatedEnvironment)
        {
            quickLogin = true;
            yield return null;
        }
        else
        {
            wwwLogin = isExternalLogin ? ApiManager.GetExternalUserData(userName) : ApiManager.GetUserData(userName, password);
            yield return wwwLogin;
        }


        if (quickLogin || string.IsNullOrEmpty(wwwLogin.error))
        {
            UserInfo userInfo = null;
            if (!appConfig.IsolatedEnvironment)
            {
                JsonData data = JsonMapper.ToObject(wwwLogin.text);
                userInfo = JsonMapper.ToObject<UserInfo>(data.ToJson());
            }

            // Falls back to the test user whenever userInfo is still null, which is always so in
            // an isolated environment.
            if (userInfo == null) userInfo = TestUser;
            if (userInfo.EmailConfirmed)
            {
                // A TrialDaysLeft of 0 or more is accepted and a negative value is treated as
                // blocked. Below 5, the popup shows TrialDaysLeft + 1, so 3 remaining days appear
                // as 4.
                if (userInfo.TrialDaysLeft >= 0)
                {
                    Debug.Log("Demo time left: " + userInfo.TrialDaysLeft + " day(s)");
                    if (userInfo.TrialDaysLeft < 5)
                    {
                        KarmaUtils.ShowPopup(Localizer.Instance.GetString(StringId.LicenseExpiration),
                            Localizer.Instance.GetString(StringId.DemoTimeExpiration, userInfo.TrialDaysLeft + 1),
                            Localizer.Instance.GetString(StringId.Ok), null);
                    }

                    yield return null;
                    
                    OnLoginResult(true, string.Empty, userInfo);
                    // After success, the user is stored on the app config, set as the analytics
                    // user id and used to create a session.
                    appConfig.UserInfo = userInfo;
                    Debug.Log("UserInfo set : " + appConfig.UserInfo.Name);
                    KarmaAnalytics.SetUserId(userInfo.Id);
                    StartCoroutine(KarmaUtils.CreateSession(appConfig.UserInfo.Id, null));
                }
                else
                {
                    OnLoginResult(false, Localizer.Instance.GetString(StringId.UserProfile_Blocked), null);
                    if (InterLevelData.ActiveExternalLoginManager != null)
                    {
                        InterLevelData.ActiveExternalLoginManager.SignOut();
                    }
                }
            }
            else
            {
                OnLoginResult(false, Localizer.Instance.GetString(StringId.LoginWithEmailConfirm), null);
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

    void OnLoginResult(bool success, string message, UserInfo info)
    {
        if (success)
        {
            StartCoroutine(KarmaUtils.GetUserProgress(info, () =>
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("MobileMenuScene");
            }));
        }
        else
        {
            // Raw request errors are turned into localized text: one containing "404" becomes the
            // invalid-login message and one containing "Failed to connect" the connection-failure
            // message; any other text is shown as it is.
            if (message.Contains("404"))
            {
                message = Localizer.Instance.GetString(StringId.Login_InvalidLogin);
            }
            else if (message.Contains("Failed to connect"))
            {
                message = Localizer.Instance.GetString(StringId.LoginFailed);
            }
            ErrorText.text = message;
            LoadingScreen.SetActive(false);
        }
    }

    IEnumerator ExternalLogin(ExternalLoginInfo info)
    {
        var login = ApiManager.ExternalLogin(info);
        yield return login;
        // The external login result is not checked; the user data request always follows, with the
        // email, an empty password and the external flag set.
        CoroutineStarter.StartCoroutine(LoginCoroutine(info.Email, string.Empty, true));
    }

    public void DoExternalLogin(ExternalLoginInfo info)
    {
        CoroutineStarter.StartCoroutine(ExternalLogin(info));
    }

    public void FirstLogin()
    {
        List<Text> fields = new List<Text>() { UserName, UserMail, UserSur };
        foreach (Text field in fields) {
            // Each of the three fields needs at least two characters; the first short one shows a
            // fixed error text and stops before anything is saved.
            if (field.text.Length < 2)
            {
                ErrorText.text = "Lutfen bilgilerinizi kontrol edin.";
                return;
            }
        }
        
        ExternalLoginInfo info = new ExternalLoginInfo()
        {
            Email = UserMail.text,
            Name = UserName.text,
            Surname = UserSur.text
        };
        // The "Email" key is read again by SessionRecorder when it names uploaded session files.
        PlayerPrefs.SetString("Email", UserMail.text);
        PlayerPrefs.SetString("Name", UserName.text);
        PlayerPrefs.SetString("Surname", UserSur.text);
        PlayerPrefs.SetInt("FirstLogin", 0);
        PlayerPrefs.Save();
        LoadingScreen.SetActive(true);
        DoExternalLogin(info);
    }

    public void ToggleChanged(bool newValue) {
        // The submit button can be pressed only while newValue is true.
        this.SubmitButton.interactable = newValue;
    }


}
