/*
 * Teacher lecture step for teaching from a book, lasting 15 seconds. On start, each target student
 * gets its own OpenBook action registered with the event manager, and on completion the lecture
 * panel is closed.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Actions.Interfaces;

namespace Assets.Scripts.Actions
{
    public class TeacherMidBookExecutable : TeacherLectureExecutable, IInterfaceUpdater, ILecture
    {
        public TeacherMidBookExecutable() : base()
        {
            this.Duration = 15.0f;
            this.Action = new TeacherMidBook() { Text = "<< using book >>" };
        }

        public override void Starting()
        {
            base.Starting();
            // With null Targets no student is told to open a book, but the lecture step itself
            // still starts.
            if (Targets != null)
                foreach (var student in Targets)
                {
                    ExecutableAction openBook = KarmaManagers.ActionFactory.CreateAction(typeof(OpenBook), student);
                    openBook.Action.Name = "Opening book";
                    KarmaManagers.EventManager.Register(null, openBook, false);
                }
        }

        public override void Completing()
        {
            // base.Completing is not called, so closing the Lecture panel is all this step does on
            // completion.
            KarmaManagers.InterfaceManager.CloseWindow(Managers.PanelTypes.Lecture);
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.TEACH_USING_BOOK);
        }
    }
}
