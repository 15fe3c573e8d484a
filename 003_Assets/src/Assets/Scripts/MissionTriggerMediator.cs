/*
 * Fires when a mission reaches a chosen state and stays there long enough. Check looks the mission
 * up by id among the flow's mission mediators and tests for Active or for a finished state,
 * depending on TrigsAtStart. While that test holds, it counts the inherited Time down.
 */
using System.Collections.Generic;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts
{
    public class MissionTriggerMediator : TriggerMediator
    {
        private readonly MissionTrigger _missionTrigger;

        public MissionTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            _missionTrigger = trig as MissionTrigger;
            if (_missionTrigger == null)
                Debug.LogError("MissionTriggerMediator has wrong type of KarmaTrigger : " + trig.GetType());
        }

        public override void SetCheckFunction(List<Actions.ExecutableAction> flowExecActions, List<MissionMediator> flowMediators,
            Dictionary<int, NpcAvatar> npcAvatars, TeacherAvatar teacherAvatar, List<FlowEntry> listeners)
        {
            Check = () =>
            {
                MissionMediator mission = flowMediators.Find(medi => medi.Mission.Id == _missionTrigger.MissionId);
                if (mission == null)
                {
                    Debug.LogError("Lecture flow load error : Couldn't find mission with guid : " +
                                          _missionTrigger.MissionId);
                    return false;
                }

                if ((_missionTrigger.TrigsAtStart)
                    ? mission.MissionState == MissionState.Active
                    : (mission.MissionState == MissionState.Succesful || mission.MissionState == MissionState.Failed))
                {
                    // Time is never reset when the state test fails, so the delay adds up over
                    // separate periods. For example, Time 1 with DeltaTime 0.25 on each call gives
                    // true on the fifth passing call (0.75, 0.5, 0.25, 0, -0.25).
                    Time -= KarmaTime.DeltaTime;
                    return Time < 0;
                }
                else return false;
            };
        }
    }
}
