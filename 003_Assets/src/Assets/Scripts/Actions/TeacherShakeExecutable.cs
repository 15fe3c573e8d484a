/*
 * Teacher action that shakes a student. On start it triggers the teacher's shout gaze reaction and
 * makes the target student a more attractive gaze target, both temporarily and permanently.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherShakeExecutable : TeacherExecutableAction
    {
        public TeacherShakeExecutable() : base()
        {
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.SHAKE);
        }

        public override void Starting()
        {
            base.Starting();

            TeacherGazeInteractions.OnShout();

            GazeTarget gazeTarget = Target.GetComponent<GazeBehaviour>().attachedGazeTarget;
            GazeManager.IncreaseTargetAttractivenessTemporarily(gazeTarget, 3, 10);
            // Besides the temporary boost, this adds a permanent 0.2 to the target's
            // attractiveness, so each shake adds another 0.2. A missing gaze target throws here.
            gazeTarget.attractiveness += 0.2f;            
        }
    }
}
