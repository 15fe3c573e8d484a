/*
 * A student action with no own fields; it names itself, copies through StudentAction and returns a
 * ReturnToDesk from Clone.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary;

namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class ReturnToDesk : StudentAction
		{
		    public ReturnToDesk()
			{
                Name = "ReturnToDesk";
			}

		    /// <summary>
		    /// The clone keeps TickMin and TickMax while DealedState starts at its default.
		    /// </summary>
		    public ReturnToDesk(ReturnToDesk other)
                : base(other)
		    {
		    }

		    public override BaseAction Clone()
		    {
		        return new ReturnToDesk(this);
		    }

        }
	}
}
