/*
 * Moves a student to the waypoint named after its own chair, then sits it down.
 */
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class ReturnToDeskExecutable : ExecutableAction
    {
        public ReturnToDeskExecutable()
        {
            Duration = 1;
        }

        public override List<BaseAction> GetSequence()
        {
            return new List<BaseAction>
            {
                new Move { Waypoint = (Actor as StudentAvatar).PersonalEnvironment.Chair.name },
                new Sit()
            };
        }

        public override string ToString()
        {
            return "ReturnToDeskExecutable";
        }
    }
}
