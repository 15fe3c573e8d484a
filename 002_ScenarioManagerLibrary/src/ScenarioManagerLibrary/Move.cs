/*
 * Student action holding a Waypoint string; the default constructor names it, limits
 * AvailablePlacements to Corridor and Classroom and sets Waypoint to an empty string, and the copy
 * constructor carries Waypoint over.
 */
using ScenarioManagerLibrary.CommonNamespace;
using System.Xml.Serialization;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.ComponentModel;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		/// Virtual - Move action needs to be overriden in order to have functionality.
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class Move : StudentAction
		{
            [CommonNamespace.Editor]
            public string Waypoint;
			public Move()
			{
                Name = "Moveaction.";

                AvailablePlacements = new[]
                {
                    ScenarioEnvironmentNamespace.Placement.Corridor,
                    ScenarioEnvironmentNamespace.Placement.Classroom
                };
                // Starts as an empty string rather than null, so a Move built this way has a
                // non-null Waypoint.
                Waypoint = "";
			}
		    /// <summary>
		    /// Does not reassign AvailablePlacements; that is left to base(other).
		    /// </summary>
		    public Move(Move other)
                : base(other)
		    {
                Waypoint = other.Waypoint;
		    }

            public override BaseAction Clone()
		    {
		        return new Move(this);
		    }
        }
	}
}
