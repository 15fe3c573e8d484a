/*
 * Field-free student action: it sets its Name and clones itself through the copy constructor as a
 * PlayGame.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;

namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class PlayGame : StudentAction
		{
		    public PlayGame()
			{
                Name = "PlayGame";
			}

		    /// <summary>
		    /// DealedState is not part of the copy and starts at its default.
		    /// </summary>
		    public PlayGame(PlayGame other)
                : base(other)
		    {
		    }

		    public override BaseAction Clone()
		    {
		        return new PlayGame(this);
		    }
        }
	}
}
