/*
 * Student action that only names itself and clones itself, holding no data of its own.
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
		public class Hurt : StudentAction
		{
		    public Hurt()
			{
                Name = "Hurt";
			}

		    public Hurt(Hurt other)
                : base(other)
		    {
		    }

		    /// <summary>
		    /// Uses the copy constructor, so the tick range is preserved.
		    /// </summary>
		    public override BaseAction Clone()
		    {
		        return new Hurt(this);
		    }
        }
	}
}
