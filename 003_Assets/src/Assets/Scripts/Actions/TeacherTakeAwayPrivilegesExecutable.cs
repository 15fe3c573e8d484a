/*
 * Teacher action for taking away a student's privileges. It only supplies the localized PRIVILEGES
 * label and assigns no Action.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherTakeAwayPrivilegesExecutable : TeacherExecutableAction
    {
        public TeacherTakeAwayPrivilegesExecutable()
        {
        }
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.PRIVILEGES);
        }
    }
}
