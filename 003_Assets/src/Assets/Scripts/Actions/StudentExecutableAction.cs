/*
 * Shared base for student actions. Starting caches the StudentAction data, schedules the first
 * concentration penalty 12 time units ahead, draws a random tick interval from the action's range
 * and hooks the tick handler; a misbehaviour also suspends the actor's other non-misbehaviour
 * actions and shows its icon. Completing resumes those actions and clears the icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public abstract class StudentExecutableAction : ExecutableAction
    {
        /// <summary>
        /// Billboard icon assigned by subclass constructors; it is only shown for misbehaviours.
        /// </summary>
        protected PrefabType Icon;
        StudentAction _baseAction;
        /// <summary>
        /// KarmaTime at which the next concentration penalty is due, advanced in steps of 12.
        /// </summary>
        float _nextMisbehaviourCheckTime;
        private readonly List<ExecutableAction> _suspendedNonmisbehavs = new List<ExecutableAction>();

        protected StudentExecutableAction()
        {
        }

        public override void Starting()
        {
            base.Starting();
            _baseAction = this.ActionAs<StudentAction>();
            _nextMisbehaviourCheckTime = KarmaTime.Time + 12;

            TickInterval = UnityEngine.Random.Range(_baseAction.TickMin, _baseAction.TickMax);

            OnTick += OnTickStudentAction;

            if (Action.IsMisbehaviour)
            {
                foreach (ExecutableAction executableAction in Actor.CurrentActions.Where(x => !x.Action.IsMisbehaviour))
                {
                    executableAction.Suspend();
                    _suspendedNonmisbehavs.Add(executableAction);
                }

                ((StudentAvatar)Actor).SetExecutableIcon(Icon);
            }
        }

        public override bool Precheck(TeacherAvatar teacher)
        {
            if (Action.IsMisbehaviour)
            {
                // A misbehaviour is refused while the student is going out or already runs any
                // misbehaviour, so a second misbehaviour cannot pass this precheck.
                if (((StudentAvatar)Actor).CurrentActions.Any(x => x.Action is GoOut || x.Action.IsMisbehaviour))
                    return false;
            }

            return base.Precheck(teacher);
        }

        void OnTickStudentAction(ActionTickArgs action)
        {
            TickInterval = UnityEngine.Random.Range(_baseAction.TickMin, _baseAction.TickMax);;

            if (_baseAction.IsMisbehaviour)
            {
                // A loop rather than a single check catches up after long tick gaps: with the next
                // check at 24 and time 37, penalties apply for 24 and 36 and the next check moves
                // to 48.
                while (KarmaTime.Time >= _nextMisbehaviourCheckTime)
                {
                    MindSnapshot nextSnapshot = ((StudentAvatar)Actor).Student.GetMindSnapshot();
                    nextSnapshot.Concentration -= 3;

                    ((StudentAvatar)Actor).OverrideMindWithSnapshot(nextSnapshot, string.Empty);
                    _nextMisbehaviourCheckTime += 12;
                }
            }
        }

        public override void Completing()
        {
            base.Completing();

            if (Action.IsMisbehaviour)
            {
                _suspendedNonmisbehavs.ForEach(x => x.Resume());
                ((StudentAvatar)Actor).ClearExecutableIcon();
            }
        }
    }
}
