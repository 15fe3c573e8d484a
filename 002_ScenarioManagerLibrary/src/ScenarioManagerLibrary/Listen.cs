/*
 * A field-free student action that sets its Name to its identifying string and can be duplicated
 * as a Listen.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class Listen : StudentAction
		{
			public Listen()
			{
                Name = "Listen action.";
			}

		    public Listen(Listen other)
                : base(other)
		    {
		    }

		    /// <summary>
		    /// Uses the copy constructor, so the tick range carries over.
		    /// </summary>
		    public override BaseAction Clone()
		    {
		        return new Listen(this);
		    }

        }
	}
}
