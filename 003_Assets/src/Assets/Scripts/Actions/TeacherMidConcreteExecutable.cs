/*
 * Teacher lecture step for teaching with concrete material, lasting 8 seconds. If the classroom is
 * not in the Standart state when the step starts, a black screen flash is requested. One second
 * later, a coroutine moves the teacher to the PresentationSlot object and sets the classroom back
 * to Standart. Unlike the abstract-material step, the teacher's rotation is left as it is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;
using Assets.Scripts.Actions.Interfaces;

namespace Assets.Scripts.Actions
{
    public class TeacherMidConcreteExecutable : TeacherLectureExecutable, IInterfaceUpdater, ILecture
    {
        public TeacherMidConcreteExecutable() : base()
        {
            this.Duration = 8.0f;
            this.Action = new TeacherMidConcrete() { Text = "<< using concrete material placeholder text >>" };
        }

        public override string ToString() { return Localizer.Instance.GetString(StringId.TEACH_USING_CONCRETE); }

        public override void Starting()
        {
            base.Starting();
            
            if (InterLevelData.ScenarioEnvironment.Classroom.CurrentState != (int)ClassroomState.Standart)
            {
                // The managers are read once here and handed to the coroutine, which uses its
                // parameters after the delay instead of reading KarmaManagers again.
                CoroutineStarter.StartCoroutine(this.WaitALittle(KarmaManagers.EventManager, KarmaManagers.ActionFactory));
                KarmaManagers.EventManager.BlackScreenFlash(2);
            }
            
        }
        

        IEnumerator WaitALittle(IEventManager eventManager, IActionFactory actionFactory)
        {
            yield return new WaitForSeconds(1.0f);
            Actor.transform.position = GameObject.Find("PresentationSlot").transform.position;
            eventManager.ClassroomChangeState(new ClassroomChangeParams() { ClasroomState = ClassroomState.Standart });
        }
    }
}
