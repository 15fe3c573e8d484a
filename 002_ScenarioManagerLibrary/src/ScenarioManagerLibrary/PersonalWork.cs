/*
 * A student action with only a Name and cloning support; all stored values are inherited from
 * StudentAction and BaseAction.
 */
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		/// ExecutionGroup Behaviour
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class PersonalWork : StudentAction
		{
		    public PersonalWork()
			{
                Name = "PersonalWork";
			}

		    /// <summary>
		    /// Adds nothing to the base copy of TickMin and TickMax.
		    /// </summary>
		    public PersonalWork(PersonalWork other)
                : base(other)
		    {
		    }

		    public override BaseAction Clone()
		    {
		        return new PersonalWork(this);
		    }
        }
	}
}
