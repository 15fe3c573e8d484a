/*
 * Teacher action for giving a student a time-out. It only supplies the localized TIME_OUT label
 * and assigns no Action.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherTimeOutExecutable : TeacherExecutableAction
    {
        public TeacherTimeOutExecutable()
        {
        }
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TIME_OUT);
        }
    }
}
