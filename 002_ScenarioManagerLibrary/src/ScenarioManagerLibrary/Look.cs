/*
 * Student action that stores a TargetTransformName string alongside the inherited values and
 * copies it when cloned.
 */
using ScenarioManagerLibrary.CommonNamespace;
using System.Xml.Serialization;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using System.ComponentModel;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectConverter))]
		public class Look : StudentAction
		{
			/// <summary>
			/// Not set by the default constructor, so it is null until assigned.
			/// </summary>
			public string TargetTransformName {get; set;}

			[CommonNamespace.Editor()]
			public Look()
			{
				Name = "ForceLook action.";
			}

		    public Look(Look other)
                : base(other)
		    {
		        TargetTransformName = other.TargetTransformName;
		    }

		    public override BaseAction Clone()
		    {
		        return new Look(this);
		    }
		}
	}
}
