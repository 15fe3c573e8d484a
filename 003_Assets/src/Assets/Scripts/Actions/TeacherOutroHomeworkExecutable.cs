/*
 * Teacher closing step for giving homework that keeps the base duration. Once the base completion
 * has run, it adds PK17 to the TpackManager's successful applied tpacks.
 */
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;
using Assets.Scripts.Actions.Interfaces;

namespace Assets.Scripts.Actions
{
    public class TeacherOutroHomeworkExecutable : TeacherLectureExecutable, IInterfaceUpdater, ILecture
    {
        public TeacherOutroHomeworkExecutable() : base()
        {
            this.Action = new TeacherOutroHomework() { Text = "<< giving homework >>" };
        }

        public override string ToString() { return Localizer.Instance.GetString(StringId.TEACH_GIVE_HOMEWORK_OUTRO); }

        public override void Completing()
        {
            base.Completing();
            // This runs after base.Completing, so the tpack is added only once the base completion
            // has finished.
            TpackManager.SuccessfulTpacks.Add(TpackManager.AppliedTpack.PK17);
        }
    }
}
