/*
 * Writing action with a randomized default duration that plays the Write animation at start;
 * Completing only defers to the base reset.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class DoActivityExecutable : ExecutableAction
	{
		public DoActivityExecutable()
			: base()
		{
			// The integer Random.Range excludes its upper bound, so the default duration is 20 to
			// 39 seconds, drawn once per instance.
			Duration = 30 + Random.Range(-10, 10);
		}

	    public override string ToString()
	    {
	        return "DoActivityExecutable";
	    }
        
	    public override void Starting()
	    {
	        base.Starting();
	        Actor.AnimController.SetStudentAnimation(StudentAnim.Write);
	    }

	    public override void Completing()
	    {
	        base.Completing();
        }

	}

}
