/*
 * Teacher call to the board lasting 0.5; on completion it creates a DoPresentation action for the
 * target through the action factory and registers it with the event manager.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TeacherCallToBoardExecutable : TeacherExecutableAction
    {
        public TeacherCallToBoardExecutable()
        {
            Duration = .5f;
        }

        public override void Completing()
        {
            base.Completing();

            var doPresentation = KarmaManagers.ActionFactory.CreateAction(typeof(DoPresentation), Target);
            KarmaManagers.EventManager.Register(null, doPresentation);
        }
    }
}
