/*
 * Describes a request to switch applications: the application asking, the Type of the one to open,
 * and optional parameters for it.
 */
using System;

namespace Assets.Scripts.Managers.TabletApps {
    public class LoadApplicationArgs {
        public LoadApplicationArgs() {
        }
        
        public LoadApplicationArgs(GadgetApplication c, Type t, object o = null) {
            CurrentApplication = c;
            TargetApplication = t;
            Parameters = o;
        }
        
        public GadgetApplication CurrentApplication { get; set; }
        /// <summary>
        /// The target is a Type rather than an instance, so whoever handles the event decides how
        /// to create or find that application.
        /// </summary>
        public Type TargetApplication { get; set; }
        public object Parameters { get; set; }
    }
}
