/*
 * Defines a presentation action whose sequence walks the actor to PresentationSlot, turns it
 * toward ClassroomBack, runs the presentation and then sends it back to its desk; its own Execute
 * only logs a message.
 */
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class DoPresentationExecutable : ExecutableAction
    {
        public DoPresentationExecutable()
        {
            Duration = 3;
        }


        public override List<BaseAction> GetSequence()
        {
            return new List<BaseAction> 
            { 
                new Move() { Waypoint = "PresentationSlot"}, 
                new Look() { TargetTransformName = "ClassroomBack" },
                new DoPresentation(),
                new ReturnToDesk() 
            };
        }



        protected override ActionState Execute()
        {
            Debug.Log("dopresentation exec : blablabla");
            // Execute reports Success unconditionally.
            return ActionState.Success;
        }

        public override string ToString()
        {
            return "DoPresentationxecutable";
        }
    }
} 
