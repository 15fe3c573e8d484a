/*
 * Student action carrying a StudentNumber integer beside the inherited values; the copy
 * constructor copies it so clones refer to the same number.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;


namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class Talk : StudentAction
		{
            /// <summary>
            /// Defaults to 0 for a new Talk, since the default constructor sets only Name.
            /// </summary>
            public int StudentNumber { get; set; }

			public Talk ()
			{
				Name = "Student Talk ExecutableAction";
			}

		    public Talk(Talk other)
                : base(other)
		    {
                StudentNumber = other.StudentNumber;
		    }

		    public override BaseAction Clone()
		    {
		        return new Talk(this);
		    }

        }
	}
}
