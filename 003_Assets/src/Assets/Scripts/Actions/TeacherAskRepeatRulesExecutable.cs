/*
 * Teacher request to repeat the class rules: start raises the target's gaze attractiveness, and on
 * completion, when there is no target action or it has not been dealt with, a RepeatClassRules
 * action for the target is created and registered with the event manager.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherAskRepeatRulesExecutable : TeacherExecutableAction
    {
        public TeacherAskRepeatRulesExecutable()
        {
        }

        public override void Starting()
        {
            base.Starting();


            GazeManager.IncreaseTargetAttractivenessTemporarily(Target.GetComponent<GazeBehaviour>().attachedGazeTarget, 2, 5);
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.ExecAskToRepeatRules);
        }

        public override void Completing()
        {
            base.Completing();
            // The null test comes first, so the cast is only reached when a target action exists.
            if (TargetExecutableAction == null || ((StudentAction)TargetExecutableAction.Action).DealedState == ActionDealedState.None)
            {
                var repeatMisbehaviourAction = KarmaManagers.ActionFactory.CreateAction(typeof (RepeatClassRules), Target, TeacherActor);
                KarmaManagers.EventManager.Register(null, repeatMisbehaviourAction);
            }
        }
    }
}
