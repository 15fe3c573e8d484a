/*
 * Fires once any listener's executable action has the same runtime type as the lecture action
 * carried by the trigger. An empty listener list gives false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts
{
    public class LectureAddTriggerMediator : TriggerMediator
    {
        private readonly TeacherLecture _lectureToBeAdded;

        public LectureAddTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            _lectureToBeAdded = (trig as LectureAddTrigger).LectureAction;

        }

        public override void SetCheckFunction(
            List<ExecutableAction> flowExecActions, 
            List<MissionMediator> flowMediators,
            Dictionary<int,NpcAvatar> npcAvatars,
            TeacherAvatar teacherAvatar,
            List<FlowEntry> listeners)
        {
            // The comparison uses GetType, so any action of the exact same type matches,
            // regardless of its id or content.
            Check = () =>
            {
                // If any of the listener's actions are teacher lecture
                return listeners.Select(x => x.Executable).Any(exec => exec.Action.GetType() == _lectureToBeAdded.GetType());
            };
        }
    }
}
