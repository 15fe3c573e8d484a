/*
 * On start, after base setup, notifies the teacher's gaze interactions of a shout. It then boosts
 * the gaze target attached to the targeted student in two ways: temporarily through GazeManager
 * with arguments 3f and 10f, and by adding 0.2 to its attractiveness.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TeacherYellExecutable : TeacherExecutableAction
    {
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TEACHER_YELL_VERB);
        }

        public override void Starting()
        {
            base.Starting();
            TeacherGazeInteractions.OnShout();

            GazeTarget gazeTargetAttachedToStudent = ((Component)Target).GetComponent<GazeBehaviour>().attachedGazeTarget;

            GazeManager.IncreaseTargetAttractivenessTemporarily(gazeTargetAttachedToStudent, 3f, 10f);
            gazeTargetAttachedToStudent.attractiveness += 0.2f;
        }
    }
}
