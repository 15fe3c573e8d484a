/*
 * Student action with a 5-second default duration that shares the damage-equipment icon and plays
 * the Hurt animation after the base Starting step.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class DamageMaterialExecutable : StudentExecutableAction
	{
		public DamageMaterialExecutable()
			: base()
		{
			Duration = 5f;
			Icon = PrefabType.DamageEquipmentBillboardIcon;
		}
        
        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Hurt);
        }
	}
}
