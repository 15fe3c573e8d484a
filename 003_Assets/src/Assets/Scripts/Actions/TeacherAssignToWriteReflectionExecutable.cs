/*
 * Teacher assignment to write a reflection, named through the localizer. On completion it sets the
 * target student's write animation: with a target action, only when that action is a StudentAction
 * not dealt with correctly, and then two frames late; without one, immediately.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TeacherAssignToWriteReflectionExecutable : TeacherExecutableAction
    {
        public TeacherAssignToWriteReflectionExecutable()
        {
            
        }
        
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.ExecAssignToWriteReflection);
        }

        public override void Completing()
        {
            base.Completing();
            if (TargetExecutableAction != null)
            {
                var studentAction = TargetExecutableAction.Action as StudentAction;
                // A target action that is not a StudentAction causes no animation change.
                if (studentAction != null)
                {
                    var actionDealedState = studentAction.DealedState;
                    if (Target is StudentAvatar && actionDealedState != ActionDealedState.DealedCorrectly)
                    {
                        Target.AnimController.SetStudentAnimationWithDelayFrames(StudentAnim.Write, 2);
                    }
                }
            }
            else
            {
                // Without a target action, any StudentAvatar target starts writing at once.
                var target = Target as StudentAvatar;
                if (target != null)
                {
                    target.AnimController.SetStudentAnimation(StudentAnim.Write);
                }
            }
        }
    }
}
