/*
 * Five small payload classes that each carry the ExecutableAction whose lifecycle event is being
 * raised. ExecutableAction builds one per event and passes it to the OnStarted, OnTick,
 * OnCompleted, OnSuspended or OnResumed subscribers, so handlers reach the action through the
 * ExecutableAction property.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    /// <summary>
    /// Unlike the other four, this class does not derive from EventArgs. One is created per run,
    /// just before the action's first frame.
    /// </summary>
    public class ActionStartedArgs
    {
        public ActionStartedArgs(ExecutableAction executableAction)
        {
            ExecutableAction = executableAction;
        }

        public ExecutableAction ExecutableAction { get; set; }
    }

    public class ActionTickArgs : EventArgs
    {
        public ActionTickArgs(ExecutableAction executableAction)
        {
            ExecutableAction = executableAction;
        }

        public ExecutableAction ExecutableAction { get; set; }
    }

    public class ActionCompletedArgs : EventArgs
    {
        public ActionCompletedArgs(ExecutableAction executableAction)
        {
            ExecutableAction = executableAction;
        }

        public ExecutableAction ExecutableAction { get; set; }
    }

    public class ActionSuspendedArgs : EventArgs
    {
        public ActionSuspendedArgs(ExecutableAction executableAction)
        {
            ExecutableAction = executableAction;
        }

        public ExecutableAction ExecutableAction { get; set; }
    }

    public class ActionResumedArgs : EventArgs
    {
        public ActionResumedArgs(ExecutableAction executableAction)
        {
            ExecutableAction = executableAction;
        }

        public ExecutableAction ExecutableAction { get; set; }
    }
}
