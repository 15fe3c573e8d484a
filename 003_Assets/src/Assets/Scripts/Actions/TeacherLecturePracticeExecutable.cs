/*
 * Practice lecture step that runs a DoPracticeActivity action for each target alongside the
 * lecture. Starting creates one per target, registers it and keeps it in a list. Suspending stops
 * them, Resuming replaces them with fresh ones, and Completing stops the current set after the
 * lecture's own completion.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using System.Collections.Generic;

namespace Assets.Scripts.Actions
{
    public class TeacherLecturePracticeExecutable : TeacherLectureExecutable
    {

        public TeacherLecturePracticeExecutable()
        {}

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_PRACTICE);
        }

        /// <summary>
        /// Created in Starting, and Suspending, Resuming and Completing all read it, so Starting
        /// must have run first. It stays empty when Targets is null.
        /// </summary>
        private List<ExecutableAction> _practiceActivityExecutables;

        public override void Starting()
        {
            base.Starting();

            _practiceActivityExecutables = new List<ExecutableAction>();

            if (Targets != null)
            {
                foreach (var target in Targets)
                {
                    var practiceAction = KarmaManagers.ActionFactory.CreateAction(typeof(DoPracticeActivity), target);

                    KarmaManagers.EventManager.Register(null, practiceAction);


                    _practiceActivityExecutables.Add(practiceAction);
                }
            }
        }

        public override void Suspending()
        {
            base.Suspending();

            foreach (var practiceExecutable in _practiceActivityExecutables)
            {
                // Stopped with Success, the same state Completing uses.
                practiceExecutable.Stop(ActionState.Success);

            }
        }

        public override void Resuming()
        {
            base.Resuming();

            // The old entries were already stopped in Suspending, so the list is cleared and
            // refilled rather than resumed.
            _practiceActivityExecutables.Clear();

            if (Targets != null)
            {
                foreach (var target in Targets)
                {
                    var practiceAction = KarmaManagers.ActionFactory.CreateAction(typeof(DoPracticeActivity), target);

                    KarmaManagers.EventManager.Register(null, practiceAction);


                    _practiceActivityExecutables.Add(practiceAction);
                }
            }
        }

        public override void Completing()
        {
            base.Completing();
            foreach (var practiceExecutable in _practiceActivityExecutables)
            {
                practiceExecutable.Stop(ActionState.Success);
            }
        }
    }
}
