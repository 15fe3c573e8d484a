/*
 * Student action with only a Name, a copy constructor and Clone; its data is entirely inherited.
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
		public class Insult : StudentAction
		{
			public Insult()
			{
                Name = "Insult";
			}

		    public Insult(Insult other)
                : base(other)
		    {
		    }

		    /// <summary>
		    /// Returning an Insult keeps the subtype for callers holding a BaseAction.
		    /// </summary>
		    public override BaseAction Clone()
		    {
		        return new Insult(this);
		    }
        }
	}
}
