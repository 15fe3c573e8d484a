/*
 * Defines a teacher action that carries an Item and is offered in classroom and corridor
 * placements.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherAddItem : TeacherAction
    {
        public Item Item { get; set; }

        public TeacherAddItem()
        {
            AvailablePlacements = new Placement[] { Placement.Classroom, Placement.Corridor };
        }

        public TeacherAddItem(TeacherAddItem other)
            : base(other)
        {
            // The copy takes the other action's Item by plain assignment.
            Item = other.Item;
        }

        public override BaseAction Clone()
        {
            return new TeacherAddItem(this);
        }
    }
}
