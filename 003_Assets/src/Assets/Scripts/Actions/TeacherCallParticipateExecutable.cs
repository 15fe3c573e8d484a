/*
 * Teacher call to participate that builds its own TeacherCallParticipate data action with fixed
 * text and name, and raises the target's gaze attractiveness after the base start.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TeacherCallParticipateExecutable : TeacherExecutableAction, IInterfaceUpdater
    {
        public TeacherCallParticipateExecutable()
        {
            var a = new TeacherCallParticipate();
            a.Text = "<call participate text>";
            a.Name = "Teacher call participate";

            Action = a;
        }

        public override string ToString()
        {
            return "Teacher Call Participate";
        }

        public override void Starting()
        {
            base.Starting();

            // Target must be set and carry a GazeBehaviour by now, otherwise this line throws.
            GazeManager.IncreaseTargetAttractivenessTemporarily(Target.GetComponent<GazeBehaviour>().attachedGazeTarget, 2, 5);
        }
    }
}
