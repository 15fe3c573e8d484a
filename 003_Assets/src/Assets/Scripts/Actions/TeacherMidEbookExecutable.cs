/*
 * Teacher lecture step for teaching with an e-book, lasting 25 seconds. When it starts, each
 * target student gets an OpenTablet action registered with the event manager.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Actions.Interfaces;

namespace Assets.Scripts.Actions
{
    public class TeacherMidEbookExecutable : TeacherLectureExecutable, IInterfaceUpdater, ILecture
    {
        public TeacherMidEbookExecutable() : base()
        {
            this.Duration = 25.0f;
            this.Action = new TeacherMidEbook() { Text = "<< using e-book >>" };
        }

        public override void Starting()
        {
            base.Starting();
            // With null Targets no tablet action is created. Otherwise one action is created and
            // registered for each student.
            if (Targets != null)
                foreach (var student in Targets)
                {
                    ExecutableAction openTablet = KarmaManagers.ActionFactory.CreateAction(typeof(OpenTablet), student);
                    openTablet.Action.Name = "Opening book";
                    KarmaManagers.EventManager.Register(null, openTablet, false);
                }
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TEACH_USING_EBOOK);
        }
    }
}
