/*
 * Wraps scenario actions in executable form. The constructor takes the current scenario's
 * resources and its template actions from the rewarding settings. Both CreateAction overloads
 * produce a fresh BaseAction and pass it to CreateActionInternal. That method picks the matching
 * ExecutableAction type, attaches actor and targets, copies their ids into the action, and hands
 * the factory back for fallback use. GetSequence expands a parent executable into one executable
 * per step of its sequence and records them as the parent's children.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Assets.Scripts.Actions;

using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Managers
{
	/// <summary>
	/// Action factory that creates rational action ie reaction pools
	/// </summary>
	/// <see cref="IActionFactory" />
    public class ActionFactory : IActionFactory     
    {
		public ScenarioResources ResourcesHolder { get; private set; }
		public List<BaseAction> Actions { get; private set; }

        public ActionFactory()
        {
            // InterLevelData.UnityGameState must already hold a scenario, or construction fails
            // with a null reference.
            var scenario = InterLevelData.UnityGameState.Scenario;

            this.ResourcesHolder = scenario.ResourcesHolder;
            this.Actions = scenario.RewardingSettings.Actions;
        }

		public ExecutableAction CreateAction(Type baseActionType, Avatar actor, Avatar target = null, List<Avatar> targets = null)
        {
			// Matches on the exact runtime type, so a template of a subclass is not picked. The
			// template is cloned so the shared instance in Actions is not changed. With no
			// template, the type needs a public parameterless constructor.
			var templateAction = Actions.FirstOrDefault(x => x.GetType() == baseActionType);
			var baseAction = templateAction != null ? templateAction.Clone() : (BaseAction)Activator.CreateInstance(baseActionType);

            return this.CreateActionInternal(baseAction, actor, target, targets);
        }

        public ExecutableAction CreateAction(BaseAction templateAction, Avatar actor, Avatar target = null, List<Avatar> targets = null)
        {
            // The caller's template is cloned here as well, so later changes to ids or targets do
            // not reach it.
            return this.CreateActionInternal(templateAction.Clone(), actor, target, targets);
        }

        private ExecutableAction CreateActionInternal(BaseAction baseAction, Avatar actor, Avatar target, List<Avatar> targets)
        {
			var executableType = KarmaUtils.GetExecutableType(baseAction);
            if (executableType == null)
            {
                Debug.LogError("Failed to get type of executableAction for baseAction: " + baseAction.GetType().Name);
                // Callers get null when KarmaUtils has no executable type for this action, and
                // must check for it.
                return null;
            }

            // A one-element list is folded into target. Targets is therefore only set for an empty
            // list or one of two or more avatars. An empty list still goes to Targets.
            if (targets != null && targets.Count == 1)
            { 
                target = targets[0];
                targets = null;
            }

            var executableAction = (ExecutableAction)Activator.CreateInstance(executableType);

            executableAction.Action = baseAction;
            executableAction.Actor = actor;
            executableAction.Target = target;
            if (actor != null)
            {
                // Ids are written only when there is an actor; TargetId also needs a target, so an
                // action with no actor keeps whatever ids the clone carried.
                executableAction.Action.ActorId = actor.AvatarId;
                if (target != null)
                {
                    executableAction.Action.TargetId = target.AvatarId;
                }
            }

            if (targets != null)
            { 
                executableAction.Targets = targets;
            }

            // The factory is passed in so the executable can build its own fallback action through
            // CreateAction.
            executableAction.SetFallbackAction(this);

            return executableAction;
        }

        public List<ExecutableAction> GetSequence(ExecutableAction parentExec, TeacherAvatar teacher = null)
        {
            var exes = new List<ExecutableAction>();
            var sequence = parentExec.GetSequence();

            foreach (var action in sequence)
            {
                // A step whose runtime type equals the parent's action reuses the parent itself
                // instead of a new executable. Other steps inherit the parent's actor and single
                // target, not its Targets list.
                var executable = parentExec.Action.GetType() == action.GetType()
                                 ? parentExec
                                 : this.CreateAction(action, parentExec.Actor, parentExec.Target);

                if (parentExec != executable)
                {
                    executable.ParentExecutableAction = parentExec;
                }

                exes.Add(executable);
            }

            // Appends rather than replaces, so calling this twice for one parent adds the children
            // twice.
            parentExec.ChildrenExecutables.AddRange(exes);

            return exes;
        }
    }
}
