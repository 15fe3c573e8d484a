/*
 * Humor action. The constructor fixes the spoken text and name, so base.Starting shows that text
 * as given. Starting then makes the target's attached gaze target more attractive. It adds a
 * temporary boost through GazeManager with 3f and 10f, plus a lasting 0.2 on attractiveness that
 * nothing here takes back.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherHumorExecutable : TeacherExecutableAction, IInterfaceUpdater
    {
        public TeacherHumorExecutable()
        {
            //-------Initialize teacher humor action----------------//
            var humor = new TeacherHumor
            {
                Text = "<humor text>",
                Name = "Teacher humor",
            };
            Action = humor;
            //-----------------------------------------------------------//
     

            
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.HUMOR);
        }

        public override void Starting()
        {
            base.Starting();

            var target = Target.GetComponent<GazeBehaviour>().attachedGazeTarget;
            GazeManager.IncreaseTargetAttractivenessTemporarily(target, 3f, 10f);
            target.attractiveness += 0.2f;
        }
    }
}
