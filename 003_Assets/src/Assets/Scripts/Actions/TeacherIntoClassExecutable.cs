/*
 * Introduction-to-class action. Precheck offers it only until a TeacherIntoClass appears in the
 * actor's history, and Execute succeeds at once. Starting is empty, so no speech bubble or gaze
 * change happens, while the inherited Completing still runs.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Managers;using System.Linq;

namespace Assets.Scripts.Actions
{
    public class TeacherIntoClassExecutable : TeacherExecutableAction
    {
        public TeacherIntoClassExecutable()
        {
            Action = new TeacherIntoClass();
        }

        //Precheck:: Teacher must not have introduced to class
        public override bool Precheck(TeacherAvatar teacher = null)
        {
            // True while the history holds no TeacherIntoClass.
            var notYetIntroduced = !Actor.History.Exists(x => x.Action.GetType() == typeof(TeacherIntoClass));
            return notYetIntroduced;
        }

        protected override ActionState Execute()
        {
            return ActionState.Success;
        }

        public override void Starting()
        {
        }
     
    }
}
