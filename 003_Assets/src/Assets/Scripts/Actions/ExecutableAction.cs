/*
 * Base for timed actor actions. Fire resets the timer and starts a coroutine that registers the
 * action on its actor. Each frame, the coroutine advances the timer by game or Unity time, calls
 * the overridable Execute, and forces Success once Duration has passed and CanFinishAction allows
 * it. Every computed state is applied only after the frame's yield, so results from Execute and
 * Stop take effect at the next loop check. Subclasses customise Starting, Completing, Execute,
 * Precheck and GetSequence, and events report start, periodic ticks, suspension, resumption and
 * completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.AISettingsNamespace.Reasoner;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public abstract class ExecutableAction
	{
        /// <summary>
        /// Result of the latest step, copied into State after each yield; Stop writes here to end
        /// the run.
        /// </summary>
        private ActionState _nextStepState;

		/// <summary>
		/// The defaults are inactive, a tick every 5 seconds of advanced time, a 1-second duration,
		/// an empty child list and the game-time clock.
		/// </summary>
		public ExecutableAction()
		{
			Id = Guid.NewGuid();
			State = ActionState.Inactive;
			TickInterval = 5.0f;
			Duration = 1.0f;
			ChildrenExecutables = new List<ExecutableAction>();
            UseKarmaTime = true;
		}

        public Guid Id { get; private set; }

        public BaseAction Action { get; set; }

        public Avatar Actor { get; set; }

        public List<Avatar> Targets { get; set; }

        public Avatar Target { get; set; }

        public ExecutableAction TargetExecutableAction { get; set; }

        public ExecutableAction ParentExecutableAction { get; set; }

        public List<ExecutableAction> ChildrenExecutables { get; private set; } 

        public ExecutableAction FallbackExecutableAction { get; protected set; }

        public StringId ReadableName { get; set; }

        /// <summary>
        /// Progress from 0 to 1: for example, a Timer of 7.5 with a Duration of 15 gives 0.5, and
        /// any Timer past Duration clamps to 1. With int.MaxValue durations it stays near 0.
        /// </summary>
        public float Percentage()
        {
            return Mathf.Clamp01(Timer/Duration);
        }

        /// <summary>
        /// While true, the loop still yields every frame, but Timer and the tick timer freeze and
        /// Execute is skipped.
        /// </summary>
        public bool IsSuspended { get; private set; }

        /// <summary>
        /// Fire sets this to Active; after that it changes only from _nextStepState, once per
        /// frame, and the loop ends as soon as it is anything else.
        /// </summary>
        public ActionState State { get; private set; }

        protected float TickInterval { get; set; }

        /// <summary>
        /// Selects KarmaTime.DeltaTime instead of Unity's Time.deltaTime for advancing Timer and
        /// the tick timer.
        /// </summary>
        protected bool UseKarmaTime { get; set; }

        public float Timer { get; protected set; }

        public bool IsForced { get; set; }

        public float Duration { get; set; }

        /// <summary>
        /// Looks up reasoner data by the runtime type of Action in the scenario's AI settings and
        /// returns null when that type has no entry. The cast to SimpleReasonerData throws if the
        /// reasoner data is of another type.
        /// </summary>
        public List<string> TpackList
        {
            get
            {
                SimpleReasonerDataObject simpleReasonerData;
                if (((SimpleReasonerData)InterLevelData.UnityGameState.Scenario.AISettings.ReasonerData).ActionDictionary.TryGetValue(Action.GetType(), out simpleReasonerData))
                {
                    return simpleReasonerData.TpackList;
                }
                return null;
            }
        }

        #region Event Handlers

        public event OnActionStarted OnStarted;
        private void Started(ActionStartedArgs e)
        {
            if (OnStarted != null) OnStarted(e);
        }

        public event OnActionTick OnTick;
        private void Tick(ActionTickArgs e)
        {
            if (OnTick != null) OnTick(e);
        }

        public event OnActionCompleted OnCompleted;
        private void Completed(ActionCompletedArgs e)
        {
            // Copying the delegate first means the null check and the call use the same invocation
            // list.
            OnActionCompleted handler = OnCompleted;
            if (handler != null) handler(e);
        }

        public event OnActionSuspended OnSuspended;
        private void Suspended(ActionSuspendedArgs e)
        {
            if (OnSuspended != null) OnSuspended(e);
        }

        public event OnActionResumed OnResumed;
        private void Resumed(ActionResumedArgs e)
        {
            if (OnResumed != null) OnResumed(e);
        }
        #endregion

        /// <summary>
        /// Checked cast of Action to a specific type. On a mismatch it logs both type names and
        /// returns null; if Action itself is null, building the log message throws
        /// NullReferenceException.
        /// </summary>
        public T ActionAs<T>() where T : BaseAction
        {
            if (!(Action is T))
            {
                Debug.LogError("ExecutableAction::Action cast error : Type of [" + Action.GetType() + "] couldn't be cast to [" + typeof (T) + "]");
                return null;
            }
            return Action as T;
        }

        /// <summary>
        /// By default the sequence is empty; subclasses return ordered steps, such as stand before
        /// move.
        /// </summary>
        public virtual List<BaseAction> GetSequence()
        {
            return new List<BaseAction>();
        }

        /// <summary>
        /// Adopts the scripted Action.Duration only when it exceeds 5, so a scripted 3 keeps the
        /// subclass default and a scripted 12 replaces it. Action must be set.
        /// </summary>
        public virtual void Starting()
        {   
            if (Action.Duration > 5)
            {
                Duration = Action.Duration;
            }
        }

        /// <summary>
        /// Resets the actor to StudentAnim.None only when it has an animation controller and no
        /// current actions, so an actor running several actions keeps its animation until the last
        /// one is gone.
        /// </summary>
        public virtual void Completing()
		{
			if (Actor.AnimController != null && Actor.CurrentActions.Empty())
			{
                Actor.AnimController.SetStudentAnimation(StudentAnim.None);
            }
		}

        public virtual void Suspending()
        {

        }

        public virtual void Resuming()
        {

        }

        /// <summary>
        /// By default, asks the actor whether it is in place for this Action; the teacher argument
        /// is not used here.
        /// </summary>
        public virtual bool Precheck(TeacherAvatar teacher)
        {
            return Actor.IsInPlaceFor(Action);
        }

        public void Fire()
        {
            // Uses Unity's object truth test, so a destroyed avatar also counts as missing.
            if (!Actor)
            {
                Debug.LogError("ExecutableAction has no actor : " + ToString());
                return;
            }
            Timer = 0.0f;
            State = ActionState.Active;
            CoroutineStarter.StartCoroutine(ExecuteCoroutine());
        }

        private IEnumerator ExecuteCoroutine()
        {
            Actor.CurrentActions.Add(this);
            // The history entry is stamped with the current game time, truncated to an int.
            Actor.History.Add(this, (int) KarmaTime.Time);
            // Adds a random 0 to 1 to Duration on every run; for example, 15 becomes a value
            // between 15 and 16.
            Duration += UnityEngine.Random.value;
            Started(new ActionStartedArgs(this));

            var tickTimer = 0f;
            while (State == ActionState.Active)
            {
                // The tick check runs before this frame's time is added, and the tick fires only
                // once the counter strictly exceeds TickInterval.
                if (tickTimer > TickInterval)
                {
                    tickTimer = 0;
                    Tick(new ActionTickArgs(this));
                }

                if (!IsSuspended)
                {
                    var deltaTime = UseKarmaTime ? KarmaTime.DeltaTime : Time.deltaTime;
                    Timer += deltaTime;
                    tickTimer += deltaTime;

                    // Execute's result becomes the next state, but the duration check below can
                    // override it with Success.
                    _nextStepState = Execute();

                    // Requires Timer to be strictly past Duration; with int.MaxValue durations
                    // this practically never holds, leaving the end to Execute or Stop.
                    if (Duration < Timer && CanFinishAction())
                    {
                        _nextStepState = ActionState.Success;
                    }
                }

                yield return null;
                // Applied after the yield, so a state chosen in one frame ends the loop at the
                // start of the next.
                State = _nextStepState;
            }

            // The action is removed before OnCompleted handlers run, so they see the actor without
            // it.
            Actor.CurrentActions.Remove(this);
            Completed(new ActionCompletedArgs(this));
        }

        /// <summary>
        /// Accepts only Success or Failed; any other value is logged and ignored. Setting Timer to
        /// Duration also lets the duration check pass on any later step.
        /// </summary>
        public void Stop(ActionState succState)
        {
            if (succState != ActionState.Success && succState != ActionState.Failed)
            {
                Debug.LogError("Invalid ExecutableAction::Stop argument : " + succState);
                return;
            }
            _nextStepState = succState;
            Timer = Duration;
        }

        /// <summary>
        /// Sets the flag and raises OnSuspended without calling the Suspending hook.
        /// </summary>
        public void Suspend()
        {
            IsSuspended = true;
            Suspended(new ActionSuspendedArgs(this));
        }

        /// <summary>
        /// Clears the flag and raises OnResumed without calling the Resuming hook.
        /// </summary>
        public void Resume()
        {
            IsSuspended = false;
            Resumed(new ActionResumedArgs(this));
        }

        /// <summary>
        /// Override this to keep an action running past its Duration.
        /// </summary>
        protected virtual bool CanFinishAction()
        {
            return true;
        }

        /// <summary>
        /// By default the action keeps running until the duration check or Stop ends it.
        /// </summary>
        protected virtual ActionState Execute()
        {
            return ActionState.Active;
        }

        public override string ToString()
        {
            return GetType().Name;
        }

        /// <summary>
        /// A no-op by default; FallbackExecutableAction has a protected setter, so only subclasses
        /// can fill it.
        /// </summary>
        public virtual void SetFallbackAction(Managers.IActionFactory actionFactory)
        {
        }
    }
}
