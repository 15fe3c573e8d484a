/*
 * A KarmaTrigger holding a list of action Guids, created empty, plus the editor flag TrigsAtStart.
 */
using System.Collections.Generic;
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class ORedActionsTrigger : KarmaTrigger
    {
        [Editor]
        public List<System.Guid> ActionIds { get; set; }
        [Editor]
        public bool TrigsAtStart { get; set; }

        public ORedActionsTrigger()
        {
            ActionIds = new List<System.Guid>();
        }
    }
}
