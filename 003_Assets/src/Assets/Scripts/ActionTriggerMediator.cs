/*
 * Lets the lecture flow wait for an action to start or finish, and then wait a further delay.
 * SetCheckFunction installs a Check closure. Each time Check is polled, it looks up the trigger's
 * action by id among the flow's executable actions and tests that action's state. Once the state
 * condition holds, Check counts the inherited Time down by KarmaTime.DeltaTime and returns true
 * only when Time has gone below zero.
 */
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    public class ActionTriggerMediator : TriggerMediator
    {
        private readonly ActionTrigger _actionTrigger;

        public ActionTriggerMediator()
        {
        }

        public ActionTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            // A trigger of a different type is only logged here, and the mediator is still built.
            _actionTrigger = trig as ActionTrigger;
            if (_actionTrigger == null)
            {
                Debug.LogError("ActionTriggerMediator has wrong type of KarmaTrigger : " + trig.GetType());
            }
        }

        public override void SetCheckFunction(
            List<ExecutableAction> flowExecActions,
            List<MissionMediator> flowMediators,
            Dictionary<int, NpcAvatar> npcAvatars,
            TeacherAvatar teacherAvatar,
            List<FlowEntry> listeners)
        {
            Check =
                () =>
                {
                    // The lookup runs on every poll, so a missing id logs an error and returns
                    // false on each call.
                    ExecutableAction action = flowExecActions.Find(x => x.Action.Id == _actionTrigger.ActionId);
                    if (action == null)
                    {
                        Debug.LogError("Lecture flow load error : Couldn't find action with ID : " + _actionTrigger.ActionId);
                        return false;
                    }

                    // TrigsAtStart waits for the action to have started (Active, Success or Failed);
                    // otherwise it waits for Success or Failed.
                    if (_actionTrigger.TrigsAtStart ? (action.State == ActionState.Active || action.State == ActionState.Success || action.State == ActionState.Failed) : (action.State == ActionState.Success || action.State == ActionState.Failed))
                    {
                        // Time works as a delay after the state condition is met. For example,
                        // with Time 0.5 and DeltaTime 0.02, the 25th passing poll leaves 0 (not
                        // below zero) and the 26th leaves -0.02, which fires.
                        Time -= KarmaTime.DeltaTime;
                        return Time < 0;
                    }
                    return false;
                };
        }
    }
}
