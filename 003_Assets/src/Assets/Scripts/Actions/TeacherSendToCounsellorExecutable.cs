/*
 * Teacher action that sends the target student to the counsellor. Precheck refuses it while the
 * actor is already running this action or the send-to-office action. Starting draws attention to
 * the target and lowers concentration and enjoyment for the students inside the classroom.
 * Completing registers a GoOut action for the target and switches off its gaze behaviour.
 */
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary;
using System.Linq;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherSendToCounsellorExecutable : TeacherExecutableAction
    {
        public TeacherSendToCounsellorExecutable()
        {
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.SEND_TO_COUNCELLOR);
        }

        public override bool Precheck(TeacherAvatar teacher)
        {
            // The check is made on the actor's current actions, so while either referral is
            // running, another referral of either kind fails the precheck.
            if (Actor.CurrentActions.Any(act => act is TeacherSendToOfficeExecutable || act is TeacherSendToCounsellorExecutable))
            {
                return false;
            }
            return base.Precheck(teacher);
        }

        public override void Starting()
        {
            base.Starting();
            var studentGazeTarget = Target.GetComponent<GazeBehaviour>().attachedGazeTarget;
            if(studentGazeTarget != null)
            {
                // This is a permanent +5, applied only when the target has an attached gaze
                // target.
                studentGazeTarget.attractiveness += 5;
            }

            var students = InterLevelData.UnityGameState.AvatarsList.OfType<StudentAvatar>();
            var studentCount = students.Count();
            if (studentCount > 0)
            {
                // Integer division whose divisor counts every student avatar, including those
                // outside the classroom. For example, 4 students give 25 and 7 give 14. The count
                // > 0 guard prevents division by zero.
                var percentChange = (int)(100 / studentCount);
                foreach (var student in students)
                {
                    // Only students inside the Classroom volume lose concentration and enjoyment.
                    // Each student's mind is read as a snapshot, changed, then written back.
                    if (student.IsInVolume(Placement.Classroom))
                    {
                        var mind = student.Student.GetMindSnapshot();

                        mind.Concentration -= percentChange;
                        mind.Enjoyment -= percentChange;
                        student.OverrideMindWithSnapshot(mind);
                    }
                }
            }
        }

        public override void Completing()
        {
            base.Completing();
			ExecutableAction goOut = KarmaManagers.ActionFactory.CreateAction(typeof(GoOut), Target);
            KarmaManagers.EventManager.Register(null, goOut, false);

            GazeBehaviour gazebehaviourComp = Target.GetComponent<GazeBehaviour>();
            gazebehaviourComp.ForceChangeGazeTarget(null);
            gazebehaviourComp.enabled = false;
        }
    }
}
