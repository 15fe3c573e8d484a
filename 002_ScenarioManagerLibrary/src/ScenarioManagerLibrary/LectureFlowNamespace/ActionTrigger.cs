/*
 * A KarmaTrigger that points at one action by Guid; ActionId starts as Guid.Empty until an editor
 * sets it.
 */
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class ActionTrigger : KarmaTrigger
    {
        [Editor]
        public System.Guid ActionId { get; set; }
        [Editor]
        public bool TrigsAtStart { get; set; }
        
        public ActionTrigger()
        {
            ActionId = System.Guid.Empty;
        }
    }
}
