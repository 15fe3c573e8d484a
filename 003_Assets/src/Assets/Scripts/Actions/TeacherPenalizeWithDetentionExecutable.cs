/*
 * Teacher action for penalizing a student with detention. It only builds a
 * TeacherPenalizeWithDetention action with fixed text and name and returns the localized DETENTION
 * label, so starting, running and completing all follow TeacherExecutableAction.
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
    public class TeacherPenalizeWithDetentionExecutable : TeacherExecutableAction, IInterfaceUpdater
    {

        public TeacherPenalizeWithDetentionExecutable ()
        {
            this.Action = new TeacherPenalizeWithDetention() { Text = "<detention text>", Name = "Teacher detention" };
        }
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.DETENTION);
        }
    }
}
