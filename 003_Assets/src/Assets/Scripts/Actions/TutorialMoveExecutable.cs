/*
 * Completes once the actor has travelled more than three units in total. Distance is summed per
 * poll, so back-and-forth movement counts; for example, 1.2, 1.2 and 0.8 give 3.2, which succeeds.
 * On completion, it marks the move part of the tutorial done and increments the completed-part
 * count only the first time.
 */
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TutorialMoveExecutable : TutorialExecutableAction
    {
        private const float TargetDistance = 3f;
        private float _curDistance;
        private Vector3 _lastPos;

        public override void Starting()
        {
            base.Starting();
            _lastPos = Actor.transform.position;
            // Duration is set to int.MaxValue so that elapsed time never ends the step before the
            // distance does.
            Duration = int.MaxValue;
        }

        public override void Completing()
        {
            base.Completing();
            if( KarmaManagers.InterfaceManager.MoveCompleted ) return;
            KarmaManagers.InterfaceManager.MoveCompleted = true;
            KarmaManagers.InterfaceManager.CompletedTutorialPartCount++;
        }

        protected override ActionState Execute()
        {
            _curDistance += Vector3.Distance( _lastPos, Actor.transform.position );
            _lastPos = Actor.transform.position;
            return _curDistance > TargetDistance ? ActionState.Success : ActionState.Active;
        }
    }
}
