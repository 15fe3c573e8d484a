/*
 * Waits for the configured Time with UseKarmaTime set. Execute is not overridden, so completion
 * comes from the inherited timing driven by Duration.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class TutorialWaitForTimeExecutable : TutorialExecutableAction
    {
        private TutorialWaitForTime _baseAction;

        public override void Starting()
        {
            _baseAction = ActionAs<TutorialWaitForTime>();
            UseKarmaTime = true;
            Duration = _baseAction.Time;
        }
    }
}
