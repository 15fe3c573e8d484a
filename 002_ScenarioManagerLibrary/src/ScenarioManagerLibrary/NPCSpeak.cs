/*
 * Student action that holds a SpeakText string beside the inherited values; the default
 * constructor names it and the copy constructor copies SpeakText.
 */
using ScenarioManagerLibrary.CommonNamespace;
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
		public class NPCSpeak : StudentAction
		{

            /// <summary>
            /// Left uninitialized by the default constructor, so it is null until set.
            /// </summary>
            [CommonNamespace.Editor()]
            public string SpeakText;

			public NPCSpeak()
			{
                Name = "NPCSpeak action.";
			}

		    public NPCSpeak(NPCSpeak other)
                : base(other)
		    {
		        SpeakText = other.SpeakText;
		    }

		    public override BaseAction Clone()
		    {
		        return new NPCSpeak(this);
		    }
		}
	}
}
