/*
 * Teacher action that removes an item from the teacher's inventory.
 */
using UnityEngine;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using Assets.Scripts.Managers;

namespace Assets.Scripts.Actions
{
    public class TeacherRemoveItemExecutable : TeacherExecutableAction
    {
        public TeacherRemoveItemExecutable() : base()
        {
        }

        /// <summary>
        /// These empty overrides replace the base Starting and Completing, so none of the base
        /// start or completion logic runs for this action.
        /// </summary>
        public override void Starting()
        {
            
        }

        public override void Completing()
        {
           
        }

		protected override ActionState Execute()
		{
			// Action must already hold a TeacherRemoveItem, since the constructor assigns none.
			// Returning Success ends the action after this single call.
			TeacherActor.Teacher.Inventory.RemoveItem(ActionAs<TeacherRemoveItem>().Item);            
			return ActionState.Success;
		}
        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.REMOVE_ITEM);
        }
    }
}
