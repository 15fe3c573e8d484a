/*
 * Student action whose default constructor sets Name, sets IsMisbehaviour to false and limits
 * AvailablePlacements to Corridor and Classroom.
 */
using System.ComponentModel;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;    namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// ExecutionGroup Behaviour
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class GoOut : StudentAction
        {
            public GoOut()
            {
                Name = "GoOut";
                IsMisbehaviour = false;
                // A new array is built for each instance.
                AvailablePlacements = new[]
                {
                    ScenarioEnvironmentNamespace.Placement.Corridor,
                    ScenarioEnvironmentNamespace.Placement.Classroom
                };
            }

            /// <summary>
            /// Does not reassign IsMisbehaviour or AvailablePlacements; their values in the clone
            /// are left to base(other).
            /// </summary>
            public GoOut(GoOut other)
            : base(other)
            {
            }

            public override BaseAction Clone()
            {
                return new GoOut(this);
            }
        }
    }
}
