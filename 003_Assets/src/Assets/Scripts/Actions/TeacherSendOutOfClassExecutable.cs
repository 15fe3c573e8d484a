/*
 * Teacher action that sends the target student out of the room. The student's GoOut action is
 * registered as soon as this action starts. On completion, the student's gaze behaviour is reset
 * and switched off.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherSendOutOfClassExecutable : TeacherExecutableAction
    {
        public TeacherSendOutOfClassExecutable() : base()
        {
        }

        public override void Starting()
        {
            base.Starting();
            // GoOut is registered at the start here, while the office and counsellor referrals
            // register it only on completion.
            var goOut = KarmaManagers.ActionFactory.CreateAction(typeof(GoOut), Target);
            KarmaManagers.EventManager.Register(null, goOut, false);
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.SEND_OUT_OF_CLASS);
        }

        public override void Completing()
        {
            base.Completing();

            GazeBehaviour gazebehaviourComp = Target.GetComponent<GazeBehaviour>();
            // A null gaze target is forced first, then the GazeBehaviour is disabled so Unity
            // stops calling its updates.
            gazebehaviourComp.ForceChangeGazeTarget(null);
            gazebehaviourComp.enabled = false;
        }
    }
}
