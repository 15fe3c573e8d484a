/*
 * Field-free student action that sets its Name and supports cloning as a TakeNote.
 */
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;    namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// ExecutionGroup Behaviour
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class TakeNote : StudentAction
        {
            public TakeNote()
            {
                Name = "TakeNote";
            }

            /// <summary>
            /// StudentAction copies TickMin and TickMax; this class has nothing further to copy.
            /// </summary>
            public TakeNote(TakeNote other)
            : base(other)
            {
            }

            public override BaseAction Clone()
            {
                return new TakeNote(this);
            }
        }
    }
}
