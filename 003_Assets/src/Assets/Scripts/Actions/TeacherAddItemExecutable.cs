/*
 * Adds the item from the wrapped TeacherAddItem data action to the teacher's inventory in a single
 * Execute that reports success; Starting and Completing are empty, so the base logic is skipped.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherAddItemExecutable : TeacherExecutableAction
    {
        public TeacherAddItemExecutable()
        {
        }

        public override void Starting()
        {
        }

        public override void Completing()
        {
        }

        protected override ActionState Execute()
        {
            TeacherActor.Teacher.Inventory.AddItem(this.ActionAs<TeacherAddItem>().Item);
            return ActionState.Success;
        }

        public override string ToString()
        {
            return "Teacher Add Item";
        }
    }
}
