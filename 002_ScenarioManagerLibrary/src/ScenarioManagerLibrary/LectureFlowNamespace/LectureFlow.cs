/*
 * Holds a lecture's subject and its lists of trigger/action and trigger/mission pairs, and gives
 * an editor add and remove operations that raise PropertyChanged. The add methods create
 * TriggersActions or TriggersMissions on first use and name each new pair from the list's current
 * count. The remove methods look a pair up by Id and do nothing when none matches.
 * InvalidFlowException is a plain exception type with the usual message and serialization
 * constructors.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Linq;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{

    public abstract class Hint
    {
        protected Hint()
        {
        }
    }


    public class InvalidFlowException : Exception
    {
        public InvalidFlowException()
        {
        }

        public InvalidFlowException(string message)
            : base(message)
        {
        }

        protected InvalidFlowException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this object into its own properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LectureFlow: ScenarioComponent<LectureFlow>, INotifyPropertyChanged
    {
        public string LectureSubject { get; set; }

        public List<TriggerActionsTuple> LectureActions { get; set; }
        public List<TriggerActionsTuple> AutoTriggersActions { get; set; }
        public List<TriggerActionsTuple> TriggersActions { get; set; }
        public List<TriggerMissionTuple> TriggersMissions { get; set; }

        public void CheckIntegrity(ScenarioEnvironment env)
        {
        }

        /// <summary>
        /// Only LectureActions is created here; TriggersActions and TriggersMissions stay null
        /// until the first add, and this class never assigns AutoTriggersActions.
        /// </summary>
        public LectureFlow()
        {
            LectureActions = new List<TriggerActionsTuple>();
        }

        public void AddNewAction()
        {
            if (TriggersActions == null)
                TriggersActions = new List<TriggerActionsTuple>();
            // The count before adding becomes the name number: with two pairs present, the new one
            // is "Action 2". After a removal a number can repeat.
            TriggersActions.Add(new TriggerActionsTuple(TriggersActions.Count));
            Changed("TriggersActions");
        }

        public void RemoveAction(Guid id)
        {
            // Checking first means Changed fires only when a pair is actually removed.
            if (!TriggersActions.Any(x => x.Id == id))
                return;
            TriggersActions.Remove(TriggersActions.First(x => x.Id == id));
            Changed("TriggersActions");
        }

        public void AddNewMission()
        {
            if (TriggersMissions == null)
                TriggersMissions = new List<TriggerMissionTuple>();
            // Same count-based naming as actions: with one mission present, the new pair is
            // "Mission 1".
            TriggersMissions.Add(new TriggerMissionTuple(TriggersMissions.Count));
            Changed("TriggersMissions");
        }

        public void RemoveMission(Guid id)
        {
            if (!TriggersMissions.Any(x => x.Id == id))
                return;
            TriggersMissions.Remove(TriggersMissions.First(x => x.Id == id));
            Changed("TriggersMissions");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void Changed(string propertName)
        {
            // The null check skips raising the event when no handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertName));
            }
        }
    }
}
