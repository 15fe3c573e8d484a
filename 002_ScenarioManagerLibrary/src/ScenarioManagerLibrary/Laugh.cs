/*
 * Student action that only names itself and clones itself; its data is inherited.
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
		public class Laugh : StudentAction
		{
		    public Laugh()
			{
                Name = "Laugh";
			}

		    /// <summary>
		    /// StudentAction copies TickMin and TickMax; nothing else is added here.
		    /// </summary>
		    public Laugh(Laugh other)
                : base(other)
		    {
		    }

		    public override BaseAction Clone()
		    {
		        return new Laugh(this);
		    }
        }
	}
}
