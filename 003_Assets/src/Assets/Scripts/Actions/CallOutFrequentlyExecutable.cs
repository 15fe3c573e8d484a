/*
 * Action with a 30-second default duration and a fixed ToString name. Starting runs the base step,
 * which may adopt a longer scripted duration, and then sets the CallOutFrequently animation.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class CallOutFrequentlyExecutable : ExecutableAction
	{
		public CallOutFrequentlyExecutable()
			: base()
		{
		    Duration = 30f;
		}

	    public override string ToString()
	    {
	        return "CallOutFrequentlyExecutable";
	    }
        
        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.CallOutFrequently);
        }
    }
}
