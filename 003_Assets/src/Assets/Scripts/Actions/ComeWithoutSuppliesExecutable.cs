/*
 * Action with a 10-second default duration that hides the student's object and plays the
 * ComeWithoutSupplies animation when it starts. Its precheck is the unchanged base placement
 * check.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class ComeWithoutSuppliesExecutable : ExecutableAction
	{
		public ComeWithoutSuppliesExecutable()
			: base()
		{
			Duration = 10f;
		}

	    public override string ToString()
	    {
	        return "ComeWithoutSuppliesExecutable";
	    }

	    public override bool Precheck(TeacherAvatar ta) {
			return base .Precheck(ta);
		}

		/// <summary>
		/// Requires a StudentAvatar actor, because HideObject is reached through an as-cast.
		/// </summary>
		public override void Starting()
		{
			base.Starting();
			(Actor as StudentAvatar).HideObject();
			Actor.AnimController.SetStudentAnimation(StudentAnim.ComeWithoutSupplies);
		}
	}

}
