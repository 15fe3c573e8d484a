/*
 * Sends a student out of the room: the sequence moves it to CorridorSlot and then performs GoOut,
 * a ReturnToDesk action created through the factory serves as its fallback, and on completion the
 * student is hidden.
 */
using System.Collections.Generic;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class GoOutExecutable : StudentExecutableAction
    {
        public GoOutExecutable()
        {
        }

        public override List<BaseAction> GetSequence()
        {
            return new List<BaseAction>
            {
                new Move { Waypoint = "CorridorSlot" },
                new GoOut()
            };
        }

        public override void SetFallbackAction(IActionFactory actionFactory)
        {
            FallbackExecutableAction = actionFactory.CreateAction(typeof(ReturnToDesk), Actor);
        }

        public override void Completing()
        {
            base.Completing();
            (Actor as StudentAvatar).HideSelf();
        }
    }
}
