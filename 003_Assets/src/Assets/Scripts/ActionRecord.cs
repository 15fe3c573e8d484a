/*
 * Holds the timing of one executed action in a lecture: integer start and finish times, the action
 * itself, and a list of (time, flag) entries where true marks a suspend and false a resume.
 */
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.CommonNamespace;
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class ActionRecord
    {
        public ActionRecord() 
        {
            SuspendTimes = new List<Tuple<float, bool>>();
        }

        public int StartTime
        {
            get;
            set;
        }

        public int FinishTime
        {
            get;
            set;
        }

        public ExecutableAction ExecutableAction
        {
            get;
            set;
        }

        public List<Tuple<float, bool>> SuspendTimes
        {
            get;
            set;
        }

    }


}
