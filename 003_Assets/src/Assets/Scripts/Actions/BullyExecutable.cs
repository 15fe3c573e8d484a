/*
 * Student action with a 15-second default duration and the punch billboard icon; it reuses the
 * Argue animation once the base Starting step has run.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class BullyExecutable : StudentExecutableAction
	{
		public BullyExecutable()
			: base()
		{
			Duration = 15f;
			Icon = PrefabType.PunchBillboardIcon;
		}

		public override void Starting()
		{
			base.Starting();
			Actor.AnimController.SetStudentAnimation(StudentAnim.Argue);
		}

	}

}
