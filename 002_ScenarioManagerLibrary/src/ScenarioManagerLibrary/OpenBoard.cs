/*
 * Student action carrying a BoardType value; the default constructor sets only Name, and the copy
 * constructor copies BoardType on top of the base copy.
 */
using System.ComponentModel;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using System.Xml.Serialization;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class OpenBoard : StudentAction
		{
			public OpenBoard()
			{
                Name = "OpenBoard";
			}

		    public OpenBoard(OpenBoard other)
                : base(other)
		    {
                BoardType = other.BoardType;
		    }

		    public override BaseAction Clone()
		    {
		        return new OpenBoard(this);
		    }

            /// <summary>
            /// Declared after the methods; a new instance holds the default of BoardType until it
            /// is set.
            /// </summary>
            public BoardType BoardType {get; set;}
		}

	}
}
