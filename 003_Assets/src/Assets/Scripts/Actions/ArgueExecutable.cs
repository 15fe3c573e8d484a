/*
 * Action with a 10-second default duration that plays the actor's Argue animation once the base
 * Starting step has run; that step may replace the duration with a longer scripted one.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class ArgueExecutable : ExecutableAction
	{
		public ArgueExecutable()
			: base()
		{
			Duration = 10f;
		}

	    public override string ToString()
	    {
	        return "ArgueExecutable";
	    }
        
        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Argue);
        }
	}
}
