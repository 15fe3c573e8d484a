/*
 * A student action with no own fields; it sets its Name and clones through its copy constructor,
 * so inherited values such as TickMin and TickMax carry over.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using System.ComponentModel;
using System.Xml.Serialization;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;


namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class MoveInSeat : StudentAction
		{
		    public MoveInSeat()
			{
                Name = "MoveInSeat";
			}

		    /// <summary>
		    /// DealedState is not copied and starts at its default.
		    /// </summary>
		    public MoveInSeat(MoveInSeat other)
                : base(other)
		    {
		    }

		    public override BaseAction Clone()
		    {
		        return new MoveInSeat(this);
		    }
        }
	}
}
