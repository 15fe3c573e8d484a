using ScenarioManagerLibrary.LocalizationNamespace;
using System.ComponentModel;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		/// Virtual - HaveQuestion needs to be overriden in order to have functionality.
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class HaveQuestion : StudentAction
		{
			public HaveQuestion()
			{
				// Name here ends in " action." unlike most siblings, so code matching on Name must
				// use this exact text.
				Name = "HaveQuestion action.";
			}

		    public HaveQuestion(HaveQuestion other)
                : base(other)
		    {
		    }

		    public override BaseAction Clone()
		    {
		        // Clone goes through the copy constructor so the copy keeps this exact type.
		        return new HaveQuestion(this);
		    }

        }
	}
}
