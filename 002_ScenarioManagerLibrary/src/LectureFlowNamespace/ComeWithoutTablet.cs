/*
 * A student action with no fields of its own: it sets its Name and can clone itself, and
 * StudentAction.Types lists it through reflection.
 */
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;    namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// ExecutionGroup Behaviour
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ComeWithoutTablet : StudentAction
        {
            public ComeWithoutTablet()
            {
                Name = "ComeWithoutTablet";
            }

            public ComeWithoutTablet(ComeWithoutTablet other)
            : base(other)
            {
            }

            public override BaseAction Clone()
            {
                // Goes through the copy constructor, so TickMin and TickMax carry over.
                return new ComeWithoutTablet(this);
            }
        }
    }
}
