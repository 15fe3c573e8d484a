/*
 * Action with a 120-second default duration and a fixed ToString name. Starting runs the base
 * step, which may adopt a longer scripted duration, then sets the Daydream animation.
 */
using Assets.Scripts;
using ScenarioManagerLibrary.LectureFlowNamespace;
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.Actions
{
	public class DaydreamFrequentlyExecutable : ExecutableAction
	{
		public DaydreamFrequentlyExecutable()
			: base()
		{
			Duration = 120f;
		}

	    public override string ToString()
	    {
	        return "DaydreamFrequentlyExecutable";
	    }
        
        public override void Starting()
        {
            base.Starting();
            Actor.AnimController.SetStudentAnimation(StudentAnim.Daydream);
        }
    }

}
