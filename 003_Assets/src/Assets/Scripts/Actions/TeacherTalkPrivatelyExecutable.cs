/*
 * Teacher action for talking privately with a student. It builds a TeacherTalkPrivately action and
 * its localized label and leaves the rest to TeacherExecutableAction.
 */
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherTalkPrivatelyExecutable : TeacherExecutableAction, IInterfaceUpdater
    {
        public TeacherTalkPrivatelyExecutable() : base()
        {
            this.Action = new TeacherTalkPrivately();
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TALK_PRIVATELY);
        }
    }
}
