/*
 * Student action with a 15-second default duration and the damage-equipment billboard icon that
 * plays the DamageEquipment animation after the base Starting step.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class DamageEquipmentExecutable : StudentExecutableAction
	{
		public DamageEquipmentExecutable()
			: base()
		{
			Duration = 15f;
			Icon = PrefabType.DamageEquipmentBillboardIcon;
		}
        
        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.DamageEquipment);
        }
	}
}
