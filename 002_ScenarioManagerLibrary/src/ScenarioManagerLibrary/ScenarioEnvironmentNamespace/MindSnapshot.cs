/*
 * Carries three integer mind values (concentration, enjoyment and knowledge) as a value type that
 * can be summed field by field and tested for emptiness.
 */
using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Mind Snapshot is replacement of parameters, students and a classroom mind state
    /// </summary>
    public struct MindSnapshot
    {
        public int Concentration { get; set; }
        public int Enjoyment { get; set; }
        public int Knowledge { get; set; }

        public bool IsEmpty
        {
            get
            {
                // The int fields are compared with 1e-05, so the snapshot counts as empty when all
                // three are zero or negative. For example, {0, -3, 0} is empty and {0, 1, 0} is
                // not.
                return this.Concentration < 1e-05f && this.Enjoyment < 1e-05f && this.Knowledge < 1e-05f;
            }
        }

        public static MindSnapshot operator +(MindSnapshot a, MindSnapshot b)
        {
            return new MindSnapshot()
            {
                Concentration = a.Concentration + b.Concentration,
                Enjoyment = a.Enjoyment + b.Enjoyment,
                Knowledge = a.Knowledge + b.Knowledge
            };
        }
    }
}
