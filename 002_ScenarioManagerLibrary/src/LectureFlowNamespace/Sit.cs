/*
 * A student action with only constructors and Clone; its Name is set to its identifying string and
 * its data is inherited.
 */
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;    namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// ExecutionGroup Behaviour
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class Sit : StudentAction
        {
            public Sit()
            {
                Name = "sit action.";
            }

            public Sit(Sit other)
            : base(other)
            {
            }

            public override BaseAction Clone()
            {
                // Cloning keeps the Sit type and the tick range.
                return new Sit(this);
            }
        }
    }
}
