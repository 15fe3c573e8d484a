/*
 * Student action that holds an ApplicationName string in addition to the inherited values; the
 * default constructor sets only Name, and the copy constructor copies ApplicationName so clones
 * keep it.
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// ExecutionGroup Behaviour
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class RunBoardApplication : StudentAction
        {
            /// <summary>
            /// A public field, not initialized, so a new instance holds null here until it is set.
            /// </summary>
            [CommonNamespace.Editor]
            public string ApplicationName;

            public RunBoardApplication()
            {
                Name = "RunBoardApplication action.";
            }

            public RunBoardApplication(RunBoardApplication other)
            : base(other)
            {
                ApplicationName = other.ApplicationName;
            }

            public override BaseAction Clone()
            {
                return new RunBoardApplication(this);
            }
        }
    }
}
