/*
 * A student action whose constructors assign nothing, not even Name; it only chains to
 * StudentAction and clones itself as a RepeatClassRules.
 */
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// ExecutionGroup Behaviour
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class RepeatClassRules : StudentAction
        {
            public RepeatClassRules()
            {
            }

            /// <summary>
            /// StudentAction copies TickMin and TickMax; nothing else is added here.
            /// </summary>
            public RepeatClassRules(RepeatClassRules other)
            : base(other)
            {
            }

            public override BaseAction Clone()
            {
                return new RepeatClassRules(this);
            }
        }
    }
}
