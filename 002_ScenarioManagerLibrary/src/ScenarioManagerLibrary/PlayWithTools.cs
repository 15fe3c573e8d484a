/*
 * Stateless student action that names itself and supports cloning; the TypeConverter lets a
 * property grid expand its inherited properties.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.ComponentModel;
using System.Xml.Serialization;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class PlayWithTools : StudentAction
		{
		    public PlayWithTools()
			{
                Name = "PlayWithTools";
			}

		    public PlayWithTools(PlayWithTools other)
                : base(other)
		    {
		    }

		    /// <summary>
		    /// Returns a PlayWithTools carrying the same tick range.
		    /// </summary>
		    public override BaseAction Clone()
		    {
		        return new PlayWithTools(this);
		    }
        }
	}
}
