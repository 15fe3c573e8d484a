/*
 * Carries an action to fire together with optional free-form parameters from a tablet application.
 */
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Managers.TabletApps {
    public class FireEventArgs {
        public FireEventArgs() {
        }
        
        /// <summary>
        /// Parameters is optional and stays null when not given.
        /// </summary>
        public FireEventArgs(BaseAction ea, object o = null) {
            Action = ea;
            Parameters = o;
        }
        
        public BaseAction Action { get; set; }
        public object Parameters { get; set; }
    }
}
