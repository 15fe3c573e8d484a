/*
 * Copies three switches from the TeacherEnable action onto the teacher avatar: walking,
 * eye-contact disabling and student interaction. Starting and Completing replace the base
 * versions, so no speech, dealing or cooldown follows.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;namespace Assets.Scripts.Actions
{
    public class TeacherEnableExecutable : TeacherExecutableAction
    {

        public TeacherEnableExecutable(
        )
        {
        }

        public override void Starting()
        {
            TeacherActor.IsEnabled = ActionAs<TeacherEnable>().WalkEnabled;
            TeacherActor.DisableEyeContact = ActionAs<TeacherEnable>().DisableEyeContact;
            TeacherActor.InteractionEnabled = ActionAs<TeacherEnable>().StudentInteractionEnabled;
        }

        public override void Completing()
        {
        }
    }
}
