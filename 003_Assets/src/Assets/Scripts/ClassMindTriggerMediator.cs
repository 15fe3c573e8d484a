/*
 * Fires while the class averages of concentration, enjoyment and knowledge all lie strictly inside
 * the trigger's bounds. The averages are read fresh from the teacher's TeacherParams on every
 * poll.
 */
using System.Collections.Generic;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;

namespace Assets.Scripts
{
    public class ClassMindTriggerMediator : TriggerMediator{
        private readonly ClassMindTrigger _classMindTrigger;

        public ClassMindTriggerMediator(KarmaTrigger trig) : base(trig)
        {
            _classMindTrigger = trig as ClassMindTrigger;
            if (_classMindTrigger == null)
            {
                Debug.LogError("ActionTriggerMediator has wrong type of KarmaTrigger : " + trig.GetType());
            }
        }

        public override void SetCheckFunction(
         List<ExecutableAction> flowExecActions,
            List<MissionMediator> flowMediators,
            Dictionary<int, NpcAvatar> npcAvatars,
            TeacherAvatar teacherAvatar,
            List<FlowEntry> listeners)
        {
            Check =
                () =>
                {
                    TeacherParams tp = teacherAvatar.Teacher.TeacherParams;
                    // All bounds are exclusive. For example, with lower 0.2 and upper 0.8, an
                    // average of 0.5 passes, while 0.8 or 0.2 fails that measure and so fails the
                    // whole check.
                    bool concOk = tp.ConcentrationAvg > _classMindTrigger.ConcentrationLower && tp.ConcentrationAvg < _classMindTrigger.ConcentrationUpper;
                    bool enjoyOk = tp.EnjoymentAvg > _classMindTrigger.EnjoymentLower && tp.EnjoymentAvg < _classMindTrigger.EnjoymentUpper;
                    bool knowOk = tp.KnowledgeAvg > _classMindTrigger.KnowledgeLower && tp.KnowledgeAvg < _classMindTrigger.KnowledgeUpper;
                    return concOk && enjoyOk && knowOk;
                };
        }
    }
}
