/*
 * A student action that adds no state; besides its Name it only provides copy construction and
 * cloning as a DoPresentation.
 */
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;    namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// <summary>
        /// Represents a doing presentation ExecutionGroup behaviour.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class DoPresentation : StudentAction
        {
            /// <summary>
            /// Creates a instance.
            /// </summary>
            public DoPresentation()
            {
                Name = "DoPresentation";
            }

            /// <summary>
            /// Passes straight to the base copy, so only inherited values such as TickMin and
            /// TickMax are carried over, and DealedState starts at its default.
            /// </summary>
            public DoPresentation(DoPresentation other)
            : base(other)
            {
            }

            public override BaseAction Clone()
            {
                return new DoPresentation(this);
            }
        }
    }
}
