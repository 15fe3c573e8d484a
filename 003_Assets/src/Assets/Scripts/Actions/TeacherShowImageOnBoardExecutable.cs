/*
 * Teacher action that shows an image on the smart board and checks it against a lecture step's
 * image requirements. Starting reads the image name from the TeacherShowImageOnBoard action, sets
 * a 3-second duration and the localized start text, and runs the base start. It then sends the
 * image to the board and closes the SmartBoard panel. BoardEvent takes a lecture step while this
 * action is active and decides whether the shown image is one that step requires.
 */
using System;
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
    public class TeacherShowImageOnBoardExecutable : TeacherExecutableAction, IBoardTechExecutable
    {
        public string Tooltip { get; set; }

        private string _imgName;
        private bool _isSuccessful = false;
        private AudioClip _actionCompletedSound;

        public TeacherShowImageOnBoardExecutable() : base()
        {
            this.Action = new TeacherShowImageOnBoard() { Text = "Showing image on board.", Name = "Show Image on Board" };
        }

        public override void Starting()
        {
            _actionCompletedSound = Resources.Load<AudioClip>(@"Audio/teacher_action_completed");
            Duration = 3.0f;
            _imgName = ActionAs<TeacherShowImageOnBoard>().ImageName;
            // The start text is set before base.Starting, so it is already in place when the base
            // start runs.
            Action.Text = Localizer.Instance.GetString(StringId.LECTURE_SHOWBOARDIMAGE_START, _imgName);

            base.Starting();

            //set smart board data
            Texture2D tex = InterLevelData.UnityGameState.Load<Texture2D>(_imgName);
            // The texture is loaded only to check that it exists. A missing one is logged, but
            // ShowImage still runs with the same name.
            if (!tex)
                UnityEngine.Debug.LogError("Show image on board error: Texture not found : " + _imgName);
            KarmaManagers.BoardManager.ShowImage(_imgName);
            KarmaManagers.InterfaceManager.CloseWindow(Managers.PanelTypes.SmartBoard);
        }

        public void BoardEvent(TeacherLectureExecutable boardableAction)
        {
            // Calls made while this action is not Active change nothing.
            if (this.State == ActionState.Active)
            {
                bool isSuccessful = false;
                // Example: with required images A and B, showing A closes that step's board
                // mission window, sets CompletedBoard, records a success and stops the loop.
                // Showing C records Wrong Image and shows a popup.
                foreach (LectureImageRequirement img in boardableAction.ActionAs<TeacherLecture>().ImageRequirements)
                {
                    if (_imgName == img.Name)
                    {
                        _isSuccessful = isSuccessful = true;

                        boardableAction.boardMissionWindow.CloseWindow();
                        boardableAction.TechState = LectureTechState.CompletedBoard;
                        SessionRecorder.RecordMission("Show image on board: " + img.Name, "Success");
                        break;
                    }
                }

                if (!isSuccessful)
                {
                    SessionRecorder.RecordMission("Show image on board: " + _imgName, "Wrong Image");
                    PopupManager.Instance.ShowWrongImagePopup();
                }
            }
        }

        public override void Completing()
        {
            base.Completing();
            Debug.Log("completing action: " + this.Action.Name);
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.SHOW_IMAGE_BOARD);
        }
    }
}
