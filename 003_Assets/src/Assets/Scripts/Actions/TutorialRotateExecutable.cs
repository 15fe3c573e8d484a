/*
 * Succeeds once the teacher avatar's forward direction is more than Amount degrees from its
 * direction at start, in any direction; for example, with Amount 90, a 100-degree turn succeeds.
 * Duration is float.MaxValue, so only the turn ends the step.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TutorialRotateExecutable : TutorialExecutableAction
    {
        private float _amount;
        private Transform _teacherTransform ;
        private Vector3 _initialGaze;

        public override void Starting()
        {
            Duration = float.MaxValue;
            _amount = ActionAs<TutorialRotate>().Amount;
            _teacherTransform = InterLevelData.UnityGameState.TeacherAvatar.transform;
            _initialGaze = _teacherTransform.forward;
        }

        protected override ActionState Execute()
        {
            return Vector3.Angle(_teacherTransform.forward, _initialGaze) > _amount ? ActionState.Success : ActionState.Active;
        }
    }
}
