/*
 * Fires when any one of a set of flow actions reaches a chosen state. Check collects the
 * executable actions whose action id is listed in the trigger. Once at least one is active or
 * finished (with TrigsAtStart) or finished (without it), it counts the inherited Time down and
 * returns true after Time drops below zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts
{
    public class ORedActionsTriggerMediator : TriggerMediator
    {
        private readonly ORedActionsTrigger _actionsTrigger;

        /// <summary>
        /// Leaves the trigger and Time unset; CreateMediator builds mediators through the
        /// constructor that takes a KarmaTrigger.
        /// </summary>
        public ORedActionsTriggerMediator()
        {
        }

        public ORedActionsTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            _actionsTrigger = trig as ORedActionsTrigger;
            if (_actionsTrigger == null)
                Debug.LogError("ORedActionsTriggerMediator has wrong type of KarmaTrigger : " + trig.GetType());
        }

        public override void SetCheckFunction(List<ExecutableAction> flowExecActions, List<MissionMediator> flowMediators,
            Dictionary<int, NpcAvatar> npcAvatars, TeacherAvatar teacherAvatar, List<FlowEntry> listeners)
        {
            Check = () =>
            {
                List<ExecutableAction> actions = flowExecActions.FindAll(x => _actionsTrigger.ActionIds.Contains(x.Action.Id));

                if (actions == null)
                {
                    string errorMsg = "Lecture flow load error : Couldn't find actions with IDs : ";
                    for (int i = 0; i < _actionsTrigger.ActionIds.Count; i++)
                    {
                        errorMsg += _actionsTrigger.ActionIds[i];
                    }
                    Debug.LogError(errorMsg);

                    return false;
                }
                else if ((_actionsTrigger.TrigsAtStart)
                    ? (actions.Any(x => x.State == ActionState.Active || x.State == ActionState.Success || x.State == ActionState.Failed))
                    : (actions.Any(x => x.State == ActionState.Success || x.State == ActionState.Failed)))
                {
                    Time -= KarmaTime.DeltaTime;
                    return Time < 0;
                }
                else return false;
            };
        }
    }
}
