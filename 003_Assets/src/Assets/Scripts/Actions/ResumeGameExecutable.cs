using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    /// <summary>
    /// Action that resumes the game through the interface manager on its first executed frame and
    /// then succeeds. Its empty Starting and Completing skip the base duration copy and the
    /// idle-animation reset.
    /// </summary>
    public class ResumeGameExecutable : ExecutableAction
    {
        public ResumeGameExecutable()
        {
        }

        public override void Starting()
        {
        }

        public override void Completing()
        {
        }

        protected override ActionState Execute()
        {
            KarmaManagers.InterfaceManager.ResumeGame();
            return ActionState.Success;
        }
    }
}
