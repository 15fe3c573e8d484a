/*
 * Turns the actor about the vertical axis in 5-degree steps, one per frame, until it faces a
 * target. The target is the Target avatar if set, or otherwise an object found by the name given
 * in the scripted Look action. The action fails when no target transform exists and succeeds once
 * within 5 degrees.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class LookExecutable : ExecutableAction
    {
        private Transform _targetTransform;
        /// <summary>
        /// This is both the step size and the tolerance; for example, 12 degrees off takes two
        /// steps (12, then 7, then 2) before succeeding.
        /// </summary>
        const float RotateAngle = 5f;

        public LookExecutable()
            : base()
        {
            Duration = int.MaxValue; // This action doesn't end with Tempo
        }

        /// <summary>
        /// Also refuses while the actor's Animator has the Sit bool set.
        /// </summary>
        public override bool Precheck(TeacherAvatar teacher = null)
        {
            return base.Precheck(teacher) && !Actor.Animator.GetBool("Sit");
        }

        /// <summary>
        /// Skips base.Starting, so a scripted duration never replaces int.MaxValue. A missing
        /// target is only logged here, and Execute turns it into Failed.
        /// </summary>
        public override void Starting()
        {
            if (Target)
            {
                _targetTransform = Target.transform;
            }
            else
            {
                var targetObject = GameObject.Find(
                    ActionAs<ScenarioManagerLibrary.LectureFlowNamespace.Look>()
                                 .TargetTransformName);
                _targetTransform = targetObject ? targetObject.transform : null;
            }

            if (!_targetTransform)
            {
                Debug.LogError("Look target not found, aborting look : " + Actor.name);
            }
        }

        protected override ActionState Execute()
        {
            if (!_targetTransform) return ActionState.Failed;

            // Flattened onto the ground plane so that height differences do not affect the
            // measured angle.
            var queryForward = Vector3.ProjectOnPlane(_targetTransform.position - Actor.transform.position, Vector3.up);
            if (Vector3.Angle(Actor.transform.forward, queryForward) > RotateAngle)
            {
                // The sign of the cross product's y component picks the turning direction toward
                // the target.
                var angle = Vector3.Cross(Actor.transform.forward, queryForward).y > 0f
                    ? RotateAngle
                    : -RotateAngle;
                Actor.transform.Rotate(Vector3.up, angle);
                return ActionState.Active;
            }

            return ActionState.Success;

        }
    }
}
