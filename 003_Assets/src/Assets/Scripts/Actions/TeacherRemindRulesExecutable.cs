/*
 * Teacher action for reminding a student of the rules. It builds a TeacherRemindRules action with
 * fixed text and name, shows the REMIND label, and on start temporarily raises the target's
 * attractiveness through GazeManager.
 */
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherRemindRulesExecutable : TeacherExecutableAction, IInterfaceUpdater
    {
        public TeacherRemindRulesExecutable ()
        {
            this.Action = new TeacherRemindRules() { Text = "<detention text>", Name = "Teacher detention" };
        }
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.REMIND);
        }

        public override void Starting()
        {
            base.Starting();
            // Target must carry a GazeBehaviour component, because its attachedGazeTarget is read
            // without a null check.
            GazeManager.IncreaseTargetAttractivenessTemporarily(Target.GetComponent<GazeBehaviour>().attachedGazeTarget, 2, 5);
        }
    }
}
