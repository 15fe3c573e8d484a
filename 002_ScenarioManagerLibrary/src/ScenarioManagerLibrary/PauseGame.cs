/*
 * Action derived from BaseAction rather than StudentAction; it sets Name, a localized Text and
 * Classroom and Corridor placements, and copies nothing beyond the base.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
	/// <summary>
	/// Represents a pause game behaviour.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PauseGame : BaseAction
	{
		/// <summary>
		/// Creates a instance.
		/// </summary>
		public PauseGame()
		{
			Name = "Pause Game.";
		    // Resolved once here; a copy made by the copy constructor does not look it up again.
		    Text = LocalizationNamespace.Localizer.Instance.GetString(LocalizationNamespace.StringId.PauseGame);
			AvailablePlacements = new[] { ScenarioEnvironmentNamespace.Placement.Classroom, ScenarioEnvironmentNamespace.Placement.Corridor };
		}

		public PauseGame(PauseGame other)
            : base(other)
		{
		}

        public override BaseAction Clone()
        {
            return new PauseGame(this);
        }
    }
	}
}
