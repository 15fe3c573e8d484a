/*
 * Event argument types for missions: both carry the MissionMediator involved, and the finish
 * arguments also carry the resulting MissionState as Outcome.
 */
using System;

namespace Assets.Scripts.Managers
{
	public class MissionStartedArgs : EventArgs
    {

		public MissionStartedArgs(MissionMediator mis)
		{
			this.MissionMediator = mis;
		}

		public MissionMediator MissionMediator { get; set; }
	}

	public class MissionFinishedArgs : EventArgs
	{

		public MissionFinishedArgs(MissionMediator mis, MissionState succ)
		{
			this.MissionMediator = mis;
			Outcome = succ;
		}


		public MissionMediator MissionMediator { get; set; }

		public MissionState Outcome { get; set; }
	}
}
