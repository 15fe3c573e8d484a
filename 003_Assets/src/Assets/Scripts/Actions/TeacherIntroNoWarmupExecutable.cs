/*
 * Lecture start without a warm-up. After the shared lecture setup, every target that is not
 * running a ComeWithoutSuppliesExecutable gets an OpenBook action registered with the event
 * manager.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Actions.Interfaces;using System.Linq;

namespace Assets.Scripts.Actions
{
    public class TeacherIntroNoWarmupExecutable : TeacherLectureExecutable, ILecture
    {

        public TeacherIntroNoWarmupExecutable()
        {
            Duration = 5f;
            Action = new TeacherIntroNoWarmup
            {
                Name = "No Warmup"
            };
        }

        public override void Starting()
        {
            base.Starting();

            if (Targets != null)
            {
                foreach (var target in Targets)
                {
                    // The type test is exact, so a subclass of ComeWithoutSuppliesExecutable does
                    // not block the book. A target with no current actions passes All and gets
                    // one, but CurrentActions itself must not be null.
                    if (target.CurrentActions.All(x => x.GetType() != typeof(ComeWithoutSuppliesExecutable)))
                    {
                        var openBook = KarmaManagers.ActionFactory.CreateAction(typeof(OpenBook), target);
                        openBook.Action.Name = "Opening book";
                        KarmaManagers.EventManager.Register(null, openBook);
                    }
                }
            }

        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.LESSON_NO_WARMUP);
        }
    }
}
