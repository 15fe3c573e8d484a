/*
 * An action derived directly from BaseAction, not StudentAction, so it has no tick range or
 * DealedState. It stores a GameSpeed float, sets a localized Text and limits placements to
 * Classroom and Corridor, and includes GameSpeed in copying and equality.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
	/// <summary>
	/// Represents a game speed change behaviour.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GameSpeedChange : BaseAction
	{
		public float GameSpeed { get; set; }

		/// <summary>
		/// Creates a instance.
		/// </summary>
		public GameSpeedChange()
		{
			Name = "GameSpeedChange.";
		    // The localized string is fetched once at construction; the copy constructor does not
		    // fetch it again.
		    Text = LocalizationNamespace.Localizer.Instance.GetString(LocalizationNamespace.StringId.GameSpeedChange);
			AvailablePlacements = new[] { ScenarioEnvironmentNamespace.Placement.Classroom, ScenarioEnvironmentNamespace.Placement.Corridor };
		}

		public GameSpeedChange(GameSpeedChange other)
            : base(other)
		{
		    GameSpeed = other.GameSpeed;
		}

		public override bool IsEqual(BaseAction arg)
		{
			return (base.IsEqual(arg)) && (arg as GameSpeedChange).GameSpeed == GameSpeed;
		}

		public override BaseAction Clone()
		{
		    return new GameSpeedChange(this);
		}
    }
	}
}
