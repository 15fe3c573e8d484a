/*
 * Fires when actions matching every prototype in a list have appeared in avatar histories.
 * SetCheckFunction first expands each prototype aimed at all receivers into one copy per student
 * avatar. It then installs a Check that gathers, for each prototype, matching executable actions
 * from the histories of the student avatars and the teacher. Only when every prototype is met does
 * the inherited Time count down, and the check fires once Time goes below zero.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using System.Linq;

namespace Assets.Scripts
{
    public class PrototypeTriggerMediator : TriggerMediator
    {
        private readonly PrototypeTrigger _prototypeTrigger;

        public PrototypeTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            _prototypeTrigger = trig as PrototypeTrigger;
            if (_prototypeTrigger == null)
                Debug.LogError("PrototypeTriggerMediator has wrong type of KarmaTrigger : " + trig.GetType());
        }

        public override void SetCheckFunction(List<ExecutableAction> flowExecActions, List<MissionMediator> flowMediators,
            Dictionary<int, NpcAvatar> npcAvatars, TeacherAvatar teacherAvatar, List<FlowEntry> listeners)
        {
	        if (_prototypeTrigger.ActionPrototypes.Count > 0)
	        {
				// The expansion edits the trigger's own prototype list, so a second call finds no
				// such prototypes left and adds no further copies.
				if (_prototypeTrigger.ActionPrototypes.Exists(x => x.TargetId == (long)SpecialReceiverId.all))
			    {
				    List<BaseAction> actionPrototypes = new List<BaseAction>();
				    List<BaseAction> exceptions = _prototypeTrigger.ActionPrototypes.FindAll(x => x.TargetId == (long)SpecialReceiverId.all);
				    foreach (BaseAction action in exceptions)
				    {
					    foreach (NpcAvatar avatar in npcAvatars.Values)
					    {
						    // Each copy is a new instance of the prototype's runtime type, made
						    // through its parameterless constructor, and only ActorId and TargetId
						    // are carried over. With three student avatars, one such prototype
						    // becomes three, and each must be met on its own.
						    BaseAction clone = Activator.CreateInstance(action.GetType()) as BaseAction;
						    clone.ActorId = action.ActorId;
						    clone.TargetId = avatar.AvatarId;
							actionPrototypes.Add(clone);
					    }
				    }
				    _prototypeTrigger.ActionPrototypes.RemoveAll(x => x.TargetId == (long)SpecialReceiverId.all);
				    _prototypeTrigger.ActionPrototypes.AddRange(actionPrototypes);
			    }
	        }

	        Check = () =>
            {
                int actionsMatched = 0;
                Avatar[] allAvatars = npcAvatars.Values.Cast<Avatar>().Concat(new List<Avatar>() { teacherAvatar }).ToArray();

                foreach (BaseAction prototype in _prototypeTrigger.ActionPrototypes)
                {
                    bool matched = true;
                    // A set, so an executable found by more than one search is held only once.
                    HashSet<ExecutableAction> targetActions = new HashSet<ExecutableAction>();

                    if (_prototypeTrigger.PrototypeFieldsCheck)
                    {
                            // For a prototype whose actor is every student, each student avatar
                            // must hold an equal action in its history. If any lacks one, nothing
                            // is collected and the prototype is unmet.
                            if (prototype.ActorId == (long)SpecialReceiverId.allStudents)
                            {
                                bool bAll = npcAvatars.Values.All(avatar => avatar.History.Exists(exAction => exAction.Action.IsEqual(prototype)));
                                if (bAll)
                                {
                                    foreach (NpcAvatar avatar in npcAvatars.Values)
                                    {
                                        targetActions.Add(avatar.History.FindFirst(x => x.Action.IsEqual(prototype)));
                                    }
                                }
                            }
                            else
                            {
                                foreach (Avatar avatar in allAvatars)
                                {
                                    var findAction = avatar.History.FindFirst(x => x.Action.IsEqual(prototype));
                                    if (findAction != null)
                                    {
                                        targetActions.Add(findAction);
                                    }
                                }
                            }
                    }
                    else
                    {
                        // Without the field check, only the action's runtime type has to agree.
                        Type triggingType = prototype.GetType();
                        foreach (Avatar avatar in allAvatars)
                        {
                            var findAction = avatar.History.FindFirst(x => x.Action.GetType() == triggingType);
                            if (findAction != null)
                            {
                                targetActions.Add(findAction);
                            }
                        }
                    }

                    foreach (ExecutableAction action in targetActions)
                    {
                        // The loop stops at the first action that qualifies; if none does, matched
                        // keeps the false from the last one tested. With TrigsAtStart any found
                        // action qualifies; otherwise it must have ended in Success or Failed.
                        matched = (_prototypeTrigger.TrigsAtStart) || ((action.State == ActionState.Success || action.State == ActionState.Failed));
                        if (matched)
                        {
                            break;
                        }
                    }
                    if (targetActions.Count == 0)
                    {
                        matched = false;
                    }

                    if (matched)
                    {
                        actionsMatched++;
                    }
                }

                // An empty prototype list gives 0 == 0, so such a trigger counts down from the
                // first call.
                if (actionsMatched == _prototypeTrigger.ActionPrototypes.Count)
                {
                    Time -= KarmaTime.DeltaTime;
                    return Time < 0;
                }
                else return false;
            };
        }
    }
}
