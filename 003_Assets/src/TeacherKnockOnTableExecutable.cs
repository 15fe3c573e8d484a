/*
 * Knock on the table. After the shared speech and gaze setup, Starting plays the table knock sound
 * in 2D and fires the teacher's shout gaze reaction. It then raises the target's gaze
 * attractiveness: temporarily through GazeManager with 3f and 10f, and lastingly by 0.2.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherKnockOnTableExecutable : TeacherExecutableAction
    {
        public TeacherKnockOnTableExecutable()
        {
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.KNOCK_ON_TABLE);
        }

        public override void Starting()
        {
            base.Starting();
            KarmaManagers.AudioManager.Play2D(PrefabType.TableKnockSound, KarmaManagers.World, false, 0);
            TeacherGazeInteractions.OnShout();
            var target = Target.GetComponent<GazeBehaviour>().attachedGazeTarget;
            GazeManager.IncreaseTargetAttractivenessTemporarily(target, 3f, 10f);
            target.attractiveness += 0.2f;
        }
    }
}
