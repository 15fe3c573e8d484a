/*
 * Teacher lecture step for teaching with abstract material, lasting 15 seconds. If the classroom
 * is in any state other than Standart when the step starts, a black screen flash is requested. One
 * second later, a coroutine moves the teacher to the PresentationSlot object, turns it and
 * switches the classroom back to Standart.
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
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherMidAbstractExecutable : TeacherLectureExecutable, IInterfaceUpdater, ILecture
    {
        public TeacherMidAbstractExecutable() : base()
        {
            this.Duration = 15.0f;
            this.Action = new TeacherMidAbstract() { Text = "<< using abstractmaterial placeholder text >>" };
        }

        public override string ToString() { return Localizer.Instance.GetString(StringId.TEACH_USING_ABSTRACT); }

        public override void Starting()
        {
            base.Starting();

            // CurrentState is stored as an int, so the enum is cast for the comparison. In the
            // Standart state nothing beyond the base start happens.
            if (InterLevelData.ScenarioEnvironment.Classroom.CurrentState != (int)ClassroomState.Standart)
            {
                CoroutineStarter.StartCoroutine(this.WaitALittle());
                KarmaManagers.EventManager.BlackScreenFlash(2);
            }
            
        }

        IEnumerator WaitALittle()
        {
            yield return new WaitForSeconds(1.0f);
            // GameObject.Find returns null when no object has this name, so reading .transform
            // here would throw if PresentationSlot is missing.
            Actor.transform.position = GameObject.Find("PresentationSlot").transform.position;
            // The result of projecting ClassroomBack's world position onto the horizontal plane is
            // handed to LookRotation with a world-up axis. This leaves the teacher turned only
            // about the vertical axis.
            Vector3 classroomBackHorz = Vector3.ProjectOnPlane(GameObject.Find("ClassroomBack").transform.position, Vector3.up);
            Actor.transform.rotation = Quaternion.LookRotation(classroomBackHorz, Vector3.up);
            KarmaManagers.EventManager.ClassroomChangeState(new ClassroomChangeParams() { ClasroomState = ClassroomState.Standart });
        }
    }
}
