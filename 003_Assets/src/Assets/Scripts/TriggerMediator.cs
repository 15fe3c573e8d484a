/*
 * Base for mediators that turn a scenario trigger into a Check delegate. CreateMediator picks the
 * subclass by name, and each subclass overrides SetCheckFunction to wire Check to the flow's
 * actions, missions, avatars and listeners.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts
{
    public class TriggerMediator
    {
        public TriggerMediator() { }

        public TriggerMediator(KarmaTrigger trig)
        {
            Trigger = trig;
            // A float copy that subclasses count down, leaving the trigger's own Time unchanged.
            Time = Trigger.Time;
        }

        public static TriggerMediator CreateMediator(KarmaTrigger trigger)
        {
            // For example, a MissionTrigger maps to Assets.Scripts.MissionTriggerMediator. The
            // class must live in this namespace and assembly and take a KarmaTrigger in its
            // constructor.
            Type triggerType = Type.GetType("Assets.Scripts."+trigger.GetType().Name + "Mediator");
            if (triggerType == null)
            {
                Debug.LogError("Couldn't construct TriggerMediator from type : " + trigger.GetType().Name);
                return null;
            }
            return (TriggerMediator)Activator.CreateInstance(triggerType, trigger);
        }

        public Func<bool> Check { get; set; }

        public KarmaTrigger Trigger { get; private set; }

        public float Time { get; set; }

        public virtual void SetCheckFunction(List<ExecutableAction> flowExecActions, List<MissionMediator> flowMediators, Dictionary<int, NpcAvatar> npcAvatars,
            TeacherAvatar teacherAvatar, List<FlowEntry> listeners) { }
    }
}
