/*
 * Base for lecture steps that may require images to be sent to the board or the tablets. Starting
 * sets the duration, shows the lecture, plays optional audio and opens one mission popup per group
 * of requirements; with no requirements the tech state becomes NotRequired. While a requirement is
 * pending, Execute keeps stretching the lecture near its end, offers skip buttons, updates student
 * minds on a timer and fails the task at 120 s. CanFinishAction holds the action open until
 * TechState leaves None, and Completing turns the final state into ActionResult.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using Assets.Scripts.Actions.Interfaces;using Assets.Scripts.Managers;using Assets.Scripts.Session;using UnityEngine;using UnityEngine.Events;

namespace Assets.Scripts.Actions
{
    public abstract class TeacherLectureExecutable : TeacherExecutableAction
    {
        /// <summary>
        /// Written only through TechState; Completing reads it directly.
        /// </summary>
        private LectureTechState m_techState;

        public float Overtime { get; private set; }
        private Sprite _timelineIconSprite;
        private float _nextOvertimeCheckTime;
        private bool _hasSkipTechButtonShown;

        /// <summary>
        /// Once CompletedTablet or CompletedBoard is reached the state is frozen: after
        /// CompletedBoard, setting Skipped is ignored. Other states stay open, so Skipped can still
        /// become CompletedBoard.
        /// </summary>
        public LectureTechState TechState
        {
            get => m_techState;
            set
            {
                if (m_techState != value && m_techState != LectureTechState.CompletedTablet &&
                    m_techState != LectureTechState.CompletedBoard)
                {
                    m_techState = value;
                }
            }
        }

        public string TimelineIconName => ActionAs<TeacherLecture>().TimelineIcon;

        /// <summary>
        /// Loaded on first read and cached; a null result from GetTimelineIcon is retried on the
        /// next read.
        /// </summary>
        public Sprite TimelineIconSprite
        {
            get
            {
                if (_timelineIconSprite == null)
                {
                    _timelineIconSprite = KarmaUtils.GetTimelineIcon(ActionAs<TeacherLecture>());
                }
                return _timelineIconSprite;
            }
        }

        /// <summary>
        /// A null ImageRequirements list makes the lifted comparison false, so it counts as no
        /// requirement.
        /// </summary>
        public bool TechActionRequired => ActionAs<TeacherLecture>().ImageRequirements?.Count > 0;

        private AudioManager.AudioPlayer audioPlayer;

        /// <summary>
        /// Replaces TeacherExecutableAction.Starting entirely, so lectures open no speech bubble
        /// and turn no gaze.
        /// </summary>
        public override void Starting()
        {
            // level is the text length in characters, so Action.Text must not be null.
            var level = Action.Text.Length;

            // A positive Action.Duration is used as is. Otherwise each character adds 50 ms with a
            // 5 s floor: 300 characters give 15 s, and 40 characters give 2 s, raised to 5 s.
            // Either way, any Duration set in a subclass constructor is overwritten.
            if (Action.Duration > 0)
            {
                Duration = Action.Duration;
            }
            else
            {
                Duration = level * 50f / 1000f;
                Duration = Mathf.Max(Duration, 5f);
            }
            KarmaManagers.EventManager.ShowLecture(this);

            // Audio plays only when RelatedAudio is set and the clip loads.
            if (!string.IsNullOrEmpty(ActionAs<TeacherLecture>().RelatedAudio))
            {
                var relatedAudio = InterLevelData.UnityGameState.Load<AudioClip>(ActionAs<TeacherLecture>().RelatedAudio);
                if (relatedAudio != null)
                    audioPlayer = AudioManager.Instance.Play2D(relatedAudio, KarmaManagers.World, AudioManager.AUDIO_LESSON_METHOD);
            }

            var requirements = ActionAs<TeacherLecture>().ImageRequirements;
            if (requirements != null && requirements.Count > 0)
            {
                var tablet_mission = "";
                var board_mission = "";

                int tablet_total = 0, board_total = 0;
                // The first pass counts each group so that the second pass can tell which entry is
                // the last of its group.
                for (int i = 0; i < requirements.Count; i++)
                {
                    if (requirements[i].TechType == "FileBrowserApp")
                    {
                        tablet_total++;
                    }
                    else
                    {
                        board_total++;
                    }
                }
                int tablet_counter = 0, board_counter = 0;
                // Each entry gets a "➢ " prefix, and all but the last of its group end with a
                // newline, so three entries give three lines and no trailing newline.
                for (int i = 0; i < requirements.Count; i++)
                {
                    var image = requirements[i];
                    if (image.TechType == "FileBrowserApp")
                    {
                        if (++tablet_counter < tablet_total)
                        {
                            board_mission += "➢ " + image.Name + "\n";
                        }
                        else
                        {
                            board_mission += "➢ " + image.Name;
                        }
                    }
                    else
                    {
                        if (++board_counter < board_total)
                        {
                            tablet_mission += "➢ " + image.Name + "\n";
                        }
                        else
                        {
                            tablet_mission += "➢ " + image.Name;
                        }
                    }
                }

                // Each popup opens only when its group has entries, and its start is recorded in
                // the session with the same list it shows.
                if (board_total > 0)
                {
                    var text = Localizer.Instance.GetString(StringId.MISSIONTEXT_SEND_IMAGE_TABLET);
                    tabletMissionWindow = (KarmaManagers.InterfaceManager as InterfaceManager).ShowMissionPopup(text, tablet_mission, false);
                    SessionRecorder.RecordMission($"Send image to tablets: {tablet_mission}", "Started");
                }

                if (tablet_total > 0)
                {
                    var text = Localizer.Instance.GetString(StringId.MISSIONTEXT_SEND_IMAGE_BOARD);
                    boardMissionWindow = (KarmaManagers.InterfaceManager as InterfaceManager).ShowMissionPopup(text, board_mission, false);
                    SessionRecorder.RecordMission($"Show image on board: {board_mission}", "Started");
                }
            }
            else
            {
                // With no requirements the task counts as settled, so Completing reports
                // LectureCompleted.
                TechState = LectureTechState.NotRequired;
            }
        }

        /// <summary>
        /// Null unless Starting opened them; Completing closes whichever exist.
        /// </summary>
        public MissionPopupView boardMissionWindow;
        public MissionPopupView tabletMissionWindow;

        protected override ActionState Execute()
        {
            // This block runs only inside the last second of Action.Duration while the tech task
            // is still pending. Null requirements count as none, as in Starting.
            if (TechActionRequired && Action.Duration - Timer < 1 && TechState == LectureTechState.None)
            {
                // Skip buttons and the first mind check are set up once, on the first overtime
                // call. Each button sets TechState to Skipped, which ends this block on the next
                // call and lets the action finish.
                if (!_hasSkipTechButtonShown)
                {
                    if (boardMissionWindow != null)
                        boardMissionWindow.ShowActionButton("Metodu Atla", () =>
                        {
                            TechState = LectureTechState.Skipped;
                            boardMissionWindow.HideActionButton();
                            if (tabletMissionWindow != null) tabletMissionWindow.HideActionButton();
                            SessionRecorder.RecordMission($"Show image on board: {boardMissionWindow.Text}", "Skipped");
                        });
                    if (tabletMissionWindow != null)
                        tabletMissionWindow.ShowActionButton("Metodu Atla", () =>
                        {
                            TechState = LectureTechState.Skipped;
                            tabletMissionWindow.HideActionButton();
                            SessionRecorder.RecordMission($"Send image to tablets: {tabletMissionWindow.Text}", "Skipped");
                        });

                    _nextOvertimeCheckTime = KarmaTime.Time + 6f;
                    _hasSkipTechButtonShown = true;
                }

                // Each call inside the window pushes the end 2 s further, so the window keeps
                // moving ahead of the timer. Overtime sums these extensions.
                Duration += 2f;
                Action.Duration += 2f;
                Overtime += 2f;


                // UpdateStudentMinds(0, 0, -5) runs every 6 s, and the loop catches up if several
                // intervals passed between calls. Once Overtime reaches 17, the next check moves
                // 99999 s ahead.
                while (KarmaTime.Time >= _nextOvertimeCheckTime)
                {
                    KarmaManagers.AiManager.UpdateStudentMinds(0, 0, -5);
                    _nextOvertimeCheckTime += Overtime < 17f ? 6f : 99999;
                }

                // Reaching 120 s fails the task. For example, starting from 30 s it takes 45
                // calls. Since TechState then leaves None, the block stops running and
                // CanFinishAction lets the action end.
                if (Action.Duration >= 120f)
                {
                    TechState = LectureTechState.Failed;
                    if (boardMissionWindow != null) SessionRecorder.RecordMission($"Show image on board: {boardMissionWindow.Text}", "Failed");
                    if (tabletMissionWindow) SessionRecorder.RecordMission($"Send image to tablets: {tabletMissionWindow.Text}", "Failed");
                }

                (KarmaManagers.InterfaceManager as InterfaceManager).ForceUpdateTimeline();
            }
            // base.Execute runs on every call, overtime included.
            return base.Execute();
        }

        /// <summary>
        /// Re-shows the lecture view after a suspend; the mission popups are not reopened here.
        /// </summary>
        public override void Resuming()
        {
            base.Resuming();
            KarmaManagers.InterfaceManager.ShowLecture(this);
        }

        /// <summary>
        /// While a requirement is pending (None) the action cannot end, which is what lets Execute
        /// keep extending it.
        /// </summary>
        protected override bool CanFinishAction()
        {
            return !TechActionRequired ||
                   TechState != LectureTechState.None;
        }


        /// <summary>
        /// Does not call TeacherExecutableAction.Completing, so lectures get no dealing, cooldown
        /// or bubble close.
        /// </summary>
        public override void Completing()
        {

            if (boardMissionWindow != null)
                boardMissionWindow.CloseWindow();
            if (tabletMissionWindow != null)
                tabletMissionWindow.CloseWindow();

            // Completed and not-required states give LectureCompleted; other states, such as None,
            // Skipped and Failed, give LectureFailed.
            switch (m_techState)
            {
                case LectureTechState.CompletedTablet:
                case LectureTechState.CompletedBoard:
                case LectureTechState.NotRequired:
                    ActionResult = TeacherExecutableActionResult.LectureCompleted;
                    break;

                default:
                    ActionResult = TeacherExecutableActionResult.LectureFailed;
                    break;
            }
            audioPlayer.Stop();
        }

    }
}
