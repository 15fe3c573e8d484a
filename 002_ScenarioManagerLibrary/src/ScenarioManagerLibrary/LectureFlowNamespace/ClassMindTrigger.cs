/*
 * A KarmaTrigger holding lower and upper int bounds for concentration, enjoyment and knowledge.
 * The constructor sets only the upper bounds, to 100, so the lower bounds keep the int default of
 * 0.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class ClassMindTrigger : KarmaTrigger
    {
        public int ConcentrationUpper { get; set; }
        public int EnjoymentUpper { get; set; }
        public int KnowledgeUpper { get; set; }
        public int ConcentrationLower { get; set; }
        public int EnjoymentLower { get; set; }
        public int KnowledgeLower { get; set; }

        public ClassMindTrigger()
        {
            ConcentrationUpper = 100;
            EnjoymentUpper = 100;
            KnowledgeUpper = 100;
        }
    }
}
