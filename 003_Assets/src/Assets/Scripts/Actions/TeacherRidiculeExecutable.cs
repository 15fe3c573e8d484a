/*
 * Teacher action for ridiculing a student. It adds only its localized Ridicule label to
 * TeacherExecutableAction and assigns no Action in the constructor.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherRidiculeExecutable : TeacherExecutableAction
    {
        public TeacherRidiculeExecutable() : base()
        {
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.Ridicule);
        }
    }
}
