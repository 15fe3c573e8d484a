/*
 * A student action with no fields and no Name assignment; its constructors only chain to
 * StudentAction, and Clone duplicates it as a DoPracticeActivity.
 */
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using System.ComponentModel;
namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// ExecutionGroup Behaviour
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class DoPracticeActivity : StudentAction
        {
            /// <summary>
            /// Leaves Name at whatever the base constructors set.
            /// </summary>
            public DoPracticeActivity() { }

            public DoPracticeActivity(DoPracticeActivity other) : base(other) { }

            public override BaseAction Clone()
            {
                return new DoPracticeActivity(this);
            }
        }
    }
}
