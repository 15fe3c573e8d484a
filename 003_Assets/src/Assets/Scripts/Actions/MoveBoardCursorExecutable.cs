/*
 * Wraps a MoveBoardCursor data action and overrides Starting and Completing with empty bodies, so
 * none of the base start or finish logic runs.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    /// <summary>
    /// Waits with no time limit and succeeds once ReturnSuccess has been called.
    /// </summary>
    public class MoveBoardCursorExecutable : ExecutableAction
    {
        /// <summary>
        /// Never reset after ReturnSuccess sets it, so every later Execute keeps reporting Success.
        /// </summary>
        private bool _success;
        public MoveBoardCursorExecutable()
        {
            Action = new MoveBoardCursor();
            Duration = int.MaxValue;
            _success = false;
        }

        public override void Starting()
        {
        }

        protected override ActionState Execute()
        {
            return _success ? ActionState.Success : ActionState.Active;
        }

        public void ReturnSuccess()
        {
            _success = true;
        }

        public override void Completing()
        {
        }
    }
}
