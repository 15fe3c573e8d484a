/*
 * A student action whose only own behaviour is naming itself and being cloned; all data sits in
 * StudentAction and BaseAction.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System.ComponentModel;
using System.Xml.Serialization;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;    namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class Stand : StudentAction
		{
			public Stand()
			{
                Name = "Stand action.";
			}

		    public Stand(Stand other)
                : base(other)
		    {
		    }

		    /// <summary>
		    /// Uses the copy constructor so the tick range is kept.
		    /// </summary>
		    public override BaseAction Clone()
		    {
		        return new Stand(this);
		    }
        }
	}
}
