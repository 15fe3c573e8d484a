/*
 * Fires once the running KarmaTime clock passes the trigger's Time. It compares against the
 * absolute clock instead of counting Time down.
 */
using System.Collections.Generic;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts
{
    public class TimeTriggerMediator : TriggerMediator
    {
        public TimeTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            var timeTrigger = trig as TimeTrigger;
            if (timeTrigger == null)
                Debug.LogError("TimeTriggerMediator has wrong type of KarmaTrigger : " + trig.GetType());
            // Check is set here as well, so a mediator built directly, as
            // TriggerMediatorSet.CreateTimeTrigger does, can be checked without calling
            // SetCheckFunction.
            Check = () => KarmaTime.Time > Time;
        }

        public override void SetCheckFunction(List<ExecutableAction> flowExecActions, List<MissionMediator> flowMediators,
            Dictionary<int, NpcAvatar> npcAvatars, TeacherAvatar teacherAvatar, List<FlowEntry> listeners)
        {
            Check = () => KarmaTime.Time > Time;
        }
    }
}
