/*
 * Defines a teacher action that carries an Item, copied by plain assignment on clone. Unlike
 * TeacherAddItem, it sets no placements.
 */
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherRemoveItem : TeacherAction
    {
        public Item Item { get; set; }

        public TeacherRemoveItem()
        {
        }

        public TeacherRemoveItem(TeacherRemoveItem other)
            : base(other)
        {
            Item = other.Item;
        }

        public override BaseAction Clone()
        {
            return new TeacherRemoveItem(this);
        }
    }
}
