/*
 * Base class for tablet applications: it exposes navigation and quit operations, and it raises
 * events through which an application asks its host to load another application, go back, go home,
 * quit or fire an action. Back and Home are virtual and by default raise their events with null
 * arguments. ForceQuit raises the quit event carrying the application itself. Subclasses call the
 * protected raisers to request loads and action firing.
 */
using System;

namespace Assets.Scripts.Managers.TabletApps {
    public class GadgetApplication { 
        public GadgetApplication() {
        }

        public string ApplicationName { get; set; }

        public virtual void Back() {
            ApplicationGoBack(null);
        }
        
        public virtual void Home() {
            ApplicationGoHome(null);
        }

        public void ForceQuit() {
            QuitApplication(new QuitApplicationArgs(this));
        }

        public event LoadApplicationHandler OnLoadApplication;
        protected void LoadApplication(LoadApplicationArgs e) {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null invocation.
            var handler = OnLoadApplication;
            if(handler != null)
                handler(this, e);
        }

        public event EventHandler OnGoBackApplication;
        protected void ApplicationGoBack(EventArgs e) {
            var handler = OnGoBackApplication;
            if(handler != null)
                handler(this, e);
        }

        public event EventHandler OnGoHomeApplication;
        protected void ApplicationGoHome(EventArgs e) {
            EventHandler handler = OnGoHomeApplication;
            if(handler != null)
                handler(this, e);
        }

        public event QuitApplicationHandler OnQuitApplication;
        protected void QuitApplication(QuitApplicationArgs e) {
            QuitApplicationHandler handler = OnQuitApplication;
            if(handler != null)
                handler(this, e);
        }

        public event FireEventHandler OnFireEvent;
        protected void FireEvent(FireEventArgs e) {
            FireEventHandler handler = OnFireEvent;
            if(handler != null)
                handler(this, e);
        }
    }
}
