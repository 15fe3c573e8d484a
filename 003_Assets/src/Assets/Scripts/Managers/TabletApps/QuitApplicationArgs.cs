/*
 * Identifies the application being quit plus optional parameters, and unlike the other argument
 * classes it derives from EventArgs.
 */
using System;

namespace Assets.Scripts.Managers.TabletApps {
    public class QuitApplicationArgs : EventArgs {
        public QuitApplicationArgs() {
        }
        
        public QuitApplicationArgs(GadgetApplication c, object o = null) {
            Application = c;
            Parameters = o;
        }
        
        public GadgetApplication Application { get; set; }
        public object Parameters { get; set; }
    }
}
