/*
 * Student action with a 60-second default duration and the sleep billboard icon that plays the
 * Daydream animation after the base Starting step.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class DaydreamExecutable : StudentExecutableAction
	{
		public DaydreamExecutable()
			: base()
		{
			Duration = 60f;
			Icon = PrefabType.SleepBillboardIcon;
		}

		public override void Starting()
		{
			base.Starting();
			Actor.AnimController.SetStudentAnimation(StudentAnim.Daydream);
		}
	}
}
