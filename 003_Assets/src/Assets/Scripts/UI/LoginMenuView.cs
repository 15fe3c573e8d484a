/*
 * Drives the login screen: it builds a login panel view from the canvas's LoginPanel child, relays
 * that panel's button clicks out through public Action slots, and passes login results back to the
 * panel. The panel stays hidden until OnConnected shows it and clears the status text, and
 * OnDisconnected hides it again. Update passes the owner's update calls on to the panel.
 */
using System;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI {
    public class LoginMenuView {
        #region slots

        /// <summary>
        /// The owner assigns these slots, and the private callbacks below relay the panel's clicks
        /// to them.
        /// </summary>
        public Action <string , string> OnLoginClick;
        public Action                   OnFacebookLogoutClick;
        public Action                   OnFacebookLoginClick;
        public Action                   OnQuitClick;

        #endregion

        private readonly LoginPanelView _loginPanelView;
        private readonly Text _statusText;

        /// <summary>
        /// Finds LoginPanel and LoginStatusText by child name, so both must exist directly under
        /// the given transform. The panel is subscribed and then hidden, so it starts inactive
        /// until OnConnected.
        /// </summary>
        public LoginMenuView( Transform canvasTransform ) {
            _loginPanelView                       = new LoginPanelView(canvasTransform.Find("LoginPanel") );
            _loginPanelView.OnLoginClick          += OnLoginClickCallback;
            _loginPanelView.OnFacebookLoginClick  += OnFacebookLoginClickCallback;
            _loginPanelView.OnFacebookLogoutClick += OnFacebookLogoutClickCallback;
            _loginPanelView.OnQuitClick           += OnQuitClickCallback;
            _loginPanelView.SetActive(false);
            _statusText                           =  canvasTransform.Find("LoginStatusText").GetComponent <Text>();
        }

        public bool IsRememberMe {
            get { return _loginPanelView.IsRememberMe; }
        }

        #region callback handlers
        /// <summary>
        /// Invoked without a null check, so OnLoginClick must be assigned before the panel can
        /// raise a login click; the same holds for the logout and quit slots.
        /// </summary>
        private void OnLoginClickCallback( string userName , string password ) {
            OnLoginClick(userName , password);
        }

        /// <summary>
        /// Only this slot is null-checked, so Facebook login may be left unassigned.
        /// </summary>
        private void OnFacebookLoginClickCallback() {
            if ( OnFacebookLoginClick != null )
                OnFacebookLoginClick();
        }

        private void OnFacebookLogoutClickCallback() {
            OnFacebookLogoutClick();
        }

        private void OnQuitClickCallback() {
            OnQuitClick();
        }

        #endregion


        public void OnLoginResult( bool succ , string message , UserInfo info ) {
            _loginPanelView.OnLoginResult(succ , message);
        }

        public void OnLoginFBResult( bool succ , string message , UserInfo info ) {
            _loginPanelView.OnLoginFBResult(succ , message);
        }

        public void Update() {
            _loginPanelView.Update();
        }

        public void SetStatusText( string text ) {
            _statusText.text = text;
        }

        /// <summary>
        /// Clears any earlier status message before it reveals the panel.
        /// </summary>
        public void OnConnected() {
            _statusText.text = string.Empty;
            _loginPanelView.SetActive(true);
        }

        public void OnDisconnected() {
            _loginPanelView.SetActive(false);
        }
    }
}
