/*
 * Focus action whose empty Starting and Completing replace the shared speech, gaze, dealing and
 * cooldown steps of TeacherExecutableAction.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherFocusExecutable : TeacherExecutableAction
    {
     
        public TeacherFocusExecutable()
        {
        }

     
        public override void Starting()
        {
        }

        public override void Completing()
        {
            
        }
    }
}
