/*
 * Student action that carries an ObjectName string in addition to the inherited values; the
 * default constructor sets only Name, and the copy constructor copies ObjectName.
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.ComponentModel;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		/// Virtual - MoveBoardCursor action needs to be overriden in order to have functionality.
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class MoveBoardCursor : StudentAction
		{
            /// <summary>
            /// Not initialized, so a new instance holds null here until the value is set.
            /// </summary>
            [CommonNamespace.Editor]
            public string ObjectName;

            public MoveBoardCursor()
			{
                Name = "MoveBoardCursor action.";
			}

		    public MoveBoardCursor(MoveBoardCursor other)
                : base(other)
		    {
		        ObjectName = other.ObjectName;
		    }

		    /// <summary>
		    /// The clone refers to the same ObjectName string, which is immutable.
		    /// </summary>
		    public override BaseAction Clone()
		    {
		        return new MoveBoardCursor(this);
		    }
        }
	}
}
