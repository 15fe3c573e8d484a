/*
 * Teacher action that sends an image to the students' tablets and checks it against a lecture
 * step's image requirements. Starting reads the image name from the TeacherSendImage action,
 * builds the localized start text, runs the base start and sets the close-tablet tooltip. It then
 * has each target student open a tablet and, after a delay, show the image. TabletEvent takes a
 * lecture step while this action is active and decides whether the sent image is one that step
 * requires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.LocalizationNamespace;
using Assets.Scripts.Managers;
using Assets.Scripts.Session;
using Assets.Scripts.Actions.Interfaces;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace Assets.Scripts.Actions
{
    public class TeacherSendImageExecutable : TeacherExecutableAction, ITabletTechExecutable
    {
        public string Tooltip { get; set; }

        private string _imgName;
        private bool _isSuccessful = false;
        private AudioClip _actionCompletedSound;

        public TeacherSendImageExecutable() : base()
        {
            this.Action = new TeacherSendImage();
            this.Duration = 30.0f;
        }

        public override void Starting()
        {
            _actionCompletedSound = Resources.Load<AudioClip>(@"Audio/teacher_action_completed");
            // Starting sets Duration to 3 seconds, which replaces the 30 set in the constructor.
            Duration = 3.0f;
            _imgName = ActionAs<TeacherSendImage>().ImageName;
            // The start text is filled with the image name before base.Starting, so it is in place
            // when the base start runs.
            Action.Text = Localizer.Instance.GetString(StringId.LECTURE_SHOWTABLETIMAGE_START, _imgName);

            base.Starting();

            Tooltip = Localizer.Instance.GetString(StringId.LECTURE_TOOLTIP_CLOSETABLET);

            StudentsOpenTablets();
        }

        private void StudentsOpenTablets()
        {
            if (Targets != null)
                foreach (var student in Targets)
                {
                    ExecutableAction openTablet = KarmaManagers.ActionFactory.CreateAction(typeof(OpenTablet), student);
                    openTablet.Action.Name = "Opening book";
                    KarmaManagers.EventManager.Register(null, openTablet, false);
                    // The coroutine runs on the student's own MonoBehaviour, so its lifetime is
                    // tied to that student object. A target that is not a StudentAvatar is passed
                    // in as null.
                    student.StartCoroutine(WaitAndSetStudentTablets(student as StudentAvatar));
                }
        }

        public void TabletEvent(TeacherLectureExecutable tabletableAction)
        {
            // Calls outside the Active state are ignored, so they record no mission and show no
            // popup.
            if (this.State == ActionState.Active)
            {
                bool isSuccessful = false;
                // Example: if the lecture step requires images A and B and this action sent B, the
                // loop stops at B. It closes that step's tablet mission window, marks it
                // CompletedTablet and records a success. Sending C matches nothing, so a wrong
                // image is recorded and a popup is shown.
                foreach (LectureImageRequirement img in tabletableAction.ActionAs<TeacherLecture>().ImageRequirements)
                {
                    if (_imgName == img.Name)
                    {
                        _isSuccessful = isSuccessful = true;

                        tabletableAction.tabletMissionWindow.CloseWindow();
                        tabletableAction.TechState = LectureTechState.CompletedTablet;

                        SessionRecorder.RecordMission("Send image to tablets: " + img.Name, "Success"); 
                        break;
                    }
                }

                if (!isSuccessful)
                {
                    SessionRecorder.RecordMission("Send image to tablets: " + _imgName, "Wrong Image");
                    
                    PopupManager.Instance.ShowWrongImagePopup();
                }
            }
        }

        private IEnumerator WaitAndSetStudentTablets(StudentAvatar studentAvatar)
        {
            // The tablet texture is set 2.5 seconds after the student's OpenTablet action is
            // registered.
            yield return new WaitForSeconds(2.5f);
            studentAvatar.SetTabletTexture(ActionAs<TeacherSendImage>().ImageName);
        }

        public override void Completing()
        {
            base.Completing();
            Debug.Log("completing action: " + this.Action.Name);
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.SHOW_IMAGE_TABLET);
        }
    }
}
