/*
 * A KarmaTrigger that points at one mission by Guid; MissionId starts as Guid.Empty until an
 * editor sets it.
 */
using System;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class MissionTrigger : KarmaTrigger
    {
        [Editor]
        public Guid MissionId { get; set; }

        [Editor]
        public bool TrigsAtStart { get; set; }
        

        public MissionTrigger()
        {
            MissionId = Guid.Empty;
        }
    }
}
