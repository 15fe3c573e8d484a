/*
 * Sets the teacher avatar's InteractionEnabled from the toggle type before base setup. It casts
 * Actor to TeacherAvatar.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class TutorialToggleInteractionExecutable : TutorialExecutableAction
    {
        public override void Starting()
        {
            ( Actor as TeacherAvatar ).InteractionEnabled = ActionAs<TutorialToggleInteraction>().ToggleType == TutorialToggleType.Enable;

            base.Starting();
        }
    }
}
