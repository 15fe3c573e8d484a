/*
 * Pairs one lecture action with an optional trigger and trigger-actions tuple; the shorter
 * constructors leave the omitted properties null.
 */
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;

// ReSharper disable once CheckNamespace
namespace Assets.Scripts.UI.ScenarioSetup
{
    public class FlowEntryLesson
    {    
        public FlowEntryLesson(BaseAction baseAction, KarmaTrigger trigger, TriggerActionsTuple triggerActionsTuple)
        {
            BaseAction = baseAction;
            Trigger = trigger;
            TriggerActionsTuple = triggerActionsTuple;
        }

        public FlowEntryLesson(BaseAction baseAction, KarmaTrigger trigger)
        {
            BaseAction = baseAction;
            Trigger = trigger;
        }

        public FlowEntryLesson(BaseAction baseAction)
        {
            BaseAction = baseAction;
        }

        public BaseAction BaseAction { get; set; }
        /// <summary>
        /// FlowEntryLessonView reads and writes Trigger.Time, so an entry shown there needs a
        /// trigger, not just the one-argument constructor.
        /// </summary>
        public KarmaTrigger Trigger { get; set; }
        public TriggerActionsTuple TriggerActionsTuple { get; set; }
    }
}
