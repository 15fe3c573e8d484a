/*
 * Student action with a 15-second default duration and the talking billboard icon that plays the
 * CallOut animation after the base Starting step.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class CallOutExecutable : StudentExecutableAction
	{
		public CallOutExecutable()
			: base()
		{
			Duration = 15f;
			Icon = PrefabType.TalkingBillboardIcon;
		}

		public override void Starting()
		{
			base.Starting();
			Actor.AnimController.SetStudentAnimation(StudentAnim.CallOut);
		}
	}
}
