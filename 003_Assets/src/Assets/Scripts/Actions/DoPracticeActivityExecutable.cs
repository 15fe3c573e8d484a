/*
 * Student writing action with no time limit that plays the Write animation on start and again on
 * resume.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class DoPracticeActivityExecutable : StudentExecutableAction
	{
        public DoPracticeActivityExecutable()
			: base()
		{
            
        }

        public override void Starting()
        {
            base.Starting();
	        Actor.AnimController.SetStudentAnimation(StudentAnim.Write);
            // Set after base.Starting so it overrides any scripted duration that step copied in.
            Duration = int.MaxValue; // This action doesn't end with Tempo
        }

	    /// <summary>
	    /// Restores the Write animation that another action may have changed while this one was
	    /// suspended.
	    /// </summary>
	    public override void Resuming()
	    {
	        base.Resuming();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Write);
        }
    }

}
