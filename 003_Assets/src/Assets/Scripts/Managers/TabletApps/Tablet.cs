/*
 * Keeps a stack of open gadget apps for one tablet and raises PropertyChanged named "Tablet" when
 * LoadApp, Home or CloseApp changes it. Home and CloseApp never pop the bottom app, so once an app
 * is loaded the stack stays non-empty.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Assets.Scripts.Managers.TabletApps
{
    public class Tablet : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        private Stack<GadgetApplication> _appStack;

        public Tablet()
        {
            _appStack = new Stack<GadgetApplication>();
        }
        
        public bool Contains(string s)
        {
            return _appStack.Any(x => x.GetType().Name == s);
        }

        public GadgetApplication Peek()
        {
            return _appStack.Peek();
        }

        public void LoadApp(GadgetApplication app)
        {
            _appStack.Push(app);
            Changed("Tablet");
        }

        /// <summary>
        /// Hands the request to the top app and leaves the stack and listeners untouched.
        /// </summary>
        public void Back()
        {
            _appStack.Peek().Back();


        }

        public void Home()
        {
            // Each app above the bottom one gets Home before it is popped; with three apps, two
            // are homed and removed.
            while (_appStack.Count > 1)
            {
                var app = _appStack.Peek();
                app.Home();
                _appStack.Pop();
            }
            Changed("Tablet");
        }

        public void CloseApp()
        {
            if (_appStack.Count > 1)
            {
                _appStack.Pop();
                Changed("Tablet");
            }
        }


        protected void Changed(string propertName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertName));
            }
        }
    }    
}
