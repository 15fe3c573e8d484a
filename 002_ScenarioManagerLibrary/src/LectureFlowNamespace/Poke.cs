/*
 * A student action with just a Name and cloning support, adding no state of its own.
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
		public class Poke : StudentAction
		{
			public Poke()
			{
                Name = "Poke";
			}

		    public Poke(Poke other)
                : base(other)
		    {
		    }

		    /// <summary>
		    /// The result is a Poke with the same TickMin and TickMax.
		    /// </summary>
		    public override BaseAction Clone()
		    {
		        return new Poke(this);
		    }
        }
	}
}
