/*
 * Runs one configurable tutorial step for the teacher. Starting reads the TeacherTutorial data and
 * applies its side effects: the tutorial arrow, button enabling, lecture suspension, spawning or
 * removing a 3D arrow, activity buttons and panel listeners. It also snapshots the pause state and
 * time scale. Execute is polled and returns the result of the first completion condition that
 * applies, in a fixed order, and falls back to the inherited timing. Completing undoes the visual
 * aids: the tutorial arrow, the tutorial window and any arrow spawned here.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LectureFlowNamespace;
using System;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TeacherTutorialExecutable : TeacherExecutableAction
    {
        private TeacherTutorial _baseAction;
        private PanelTypes _panelType;
        /// <summary>
        /// Both flags start true, and Starting clears only one of them when PanelName is set.
        /// Execute's "both true" test therefore waits for just the awaited open or close event.
        /// </summary>
        private bool _panelOpened = true;
        private bool _panelClosed = true;
        private bool IsClickButton;
        private bool showPressedButton;
        private GameObject arrowGO;

        /// <summary>
        /// Snapshots taken in Starting. Execute compares the live KarmaTime values against them to
        /// detect a press of play/pause, slower or faster.
        /// </summary>
        private bool _karmaTimeCurrentState;
        private float _karmaTimeCurrentTimeScale;

        public override void Starting()
        {
            _baseAction = ActionAs<TeacherTutorial>();

            // A Duration of -1 in the data means the step never times out: Duration becomes
            // float.MaxValue, so only an explicit condition ends it.
            showPressedButton = _baseAction.Duration == -1;
            Duration = showPressedButton ? float.MaxValue : _baseAction.Duration;

            _karmaTimeCurrentState = KarmaTime.IsPaused;
            _karmaTimeCurrentTimeScale = KarmaTime.TimeScale;

            // ShowTutorialArrow receives ButtonHighlightName in both cases, even when only
            // PanelCloseHighlight is set.
            if (!string.IsNullOrEmpty(_baseAction.ButtonHighlightName) || !string.IsNullOrEmpty(_baseAction.PanelCloseHighlight))
            {
                KarmaManagers.InterfaceManager.ShowTutorialArrow(_baseAction.ButtonHighlightName);
            }

            // Button manipulation
            if (!string.IsNullOrEmpty(_baseAction.ButtonName))
            {
                // ButtonName must be a PanelTypes member name for the parse to map it to a button.
                PanelTypes panelType = Util.GetEnum<PanelTypes>(_baseAction.ButtonName);
                KarmaManagers.InterfaceManager.SetButton(panelType, _baseAction.ButtonEnable);
            }

            // Lecture control
            if (_baseAction.SuspendLecture)
            {
                // If lecture is running, suspend it
                ExecutableAction lectureAction = TeacherActor.CurrentActions.Find(x => x is TeacherLectureExecutable);
                // Only the first lecture action found among the teacher's current actions is
                // suspended.
                if (lectureAction != null)
                {
                    lectureAction.Suspend();
                }
            }

            // Arrow show/hide
            if (_baseAction._3DObjectEnable)
            {
                Vector3 arrowPosition = new Vector3(_baseAction._3DObjectPosX, _baseAction._3DObjectPosY, _baseAction._3DObjectPosZ);
                // The spawned arrow is kept in arrowGO so that Completing can destroy it.
                arrowGO = GameObject.Instantiate(KarmaResources.Load<GameObject>(PrefabType.UiArrow)); ;
                arrowGO.transform.position = arrowPosition;
            }
            else
            {
                Vector3 arrowPosition = new Vector3(_baseAction._3DObjectPosX, _baseAction._3DObjectPosY, _baseAction._3DObjectPosZ);
                // When the arrow is disabled, a non-zero position removes a previously spawned
                // arrow, matched by clone name and exact position. A zero position skips removal.
                if (arrowPosition != Vector3.zero)
                {
                    GameObject[] gos = GameObject.FindObjectsOfType<GameObject>();
                    foreach (GameObject go in gos)
                    {
                        if (go.name == "Arrow(Clone)" && go.transform.position == arrowPosition)
                        {
                            GameObject.Destroy(go.gameObject);
                            // This return leaves Starting entirely, so lecture-button changes and
                            // panel waiting are skipped after an arrow is removed.
                            return;
                        }
                    }
                }
            }
            // Lecture buttons
            if (!string.IsNullOrEmpty(_baseAction.LectureButtonName))
            {
                KarmaManagers.InterfaceManager.SetActivityButtonActive(_baseAction.LectureButtonName,
                    _baseAction.LectureButtonEnable);
            }

            // If action waits for panel open/close
            if (!string.IsNullOrEmpty(_baseAction.PanelName))
            {
                _panelType = Util.GetEnum<PanelTypes>(_baseAction.PanelName);
                // The handlers compare against the _panelType field and set only the flag for the
                // matching panel type.
                KarmaManagers.InterfaceManager.PanelOpened += type =>
                {
                    if (type == _panelType) _panelOpened = true;
                };
                KarmaManagers.InterfaceManager.PanelClosed += type =>
                {
                    if (type == _panelType) _panelClosed = true;
                };

                // PanelEnable true waits for the panel to open; false waits for it to close.
                if (_baseAction.PanelEnable)
                {
                    _panelOpened = false;
                }
                else
                {
                    _panelClosed = false;
                }
            }
        }

        protected override ActionState Execute()
        {
            // A configured panel wait takes precedence over every later condition.
            if (!string.IsNullOrEmpty(_baseAction.PanelName))
            {
                return _panelOpened && _panelClosed ? ActionState.Success : ActionState.Active;
            }
            if (!string.IsNullOrEmpty(_baseAction.ItemName))
            {
                // ItemEquipUnequip true succeeds once the equipped item's VisualName matches
                // ItemName. False succeeds once nothing is equipped or a different item is
                // equipped.
                if (_baseAction.ItemEquipUnequip)
                {
                    return TeacherActor.EquippedItem != null && TeacherActor.EquippedItem.VisualName == _baseAction.ItemName ? ActionState.Success : ActionState.Active;
                }
                return TeacherActor.EquippedItem == null || TeacherActor.EquippedItem.VisualName != _baseAction.ItemName ? ActionState.Success : ActionState.Active;
            }
            // The three button checks compare against the Starting snapshot. For example, with a
            // snapshot scale of 1.0, a live scale of 0.5 satisfies Button_Slower but not
            // Button_Faster.
            if (!string.IsNullOrEmpty(_baseAction.ButtonHighlightName) && _baseAction.ButtonHighlightName == "Button_PlayPause")
            {
                return _karmaTimeCurrentState != KarmaTime.IsPaused ? ActionState.Success : ActionState.Active;
            }
            if (!string.IsNullOrEmpty(_baseAction.ButtonHighlightName) && _baseAction.ButtonHighlightName == "Button_Slower")
            {
                return _karmaTimeCurrentTimeScale > KarmaTime.TimeScale ? ActionState.Success : ActionState.Active;
            }
            if (!string.IsNullOrEmpty(_baseAction.ButtonHighlightName) && _baseAction.ButtonHighlightName == "Button_Faster")
            {
                return _karmaTimeCurrentTimeScale < KarmaTime.TimeScale ? ActionState.Success : ActionState.Active;
            }
            // The game is paused immediately and the play/pause button is rewired to register a
            // PauseGame action. The step succeeds on the first poll.
            if (_baseAction.PauseGame)
            {
                KarmaTime.IsPaused = true;
                KarmaManagers.InterfaceManager.SetPlayPauseButton(
                    () => KarmaManagers.EventManager.Register(null, KarmaManagers.ActionFactory.CreateAction(typeof(PauseGame), null, null), false));
                return ActionState.Success;
            }
            if (_baseAction.PressedOkButton)
            {
                return ActionState.Success;
            }
            // While IsClickButton is false, evaluation falls through to the later checks.
            if (_baseAction.IsControlButtonClick)
            {
                if (IsClickButton)
                    return ActionState.Success;
            }
            if (!string.IsNullOrEmpty(_baseAction.FocusObjectName))
            {
                // Casts a gaze ray from the main camera forward, up to 500 units. Hitting the
                // named object succeeds; otherwise the inherited timing decides.
                Transform gazeStartTransform = Camera.main.transform;
                Ray ray = new Ray(gazeStartTransform.position, gazeStartTransform.forward);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 500))
                {
                    if (hit.transform.name == _baseAction.FocusObjectName)
                    {
                        return ActionState.Success;
                    }
                }
                return base.Execute();
            }

            return base.Execute();
        }

        public override void Completing()
        {
            // This is the same condition Starting used to show the arrow, so the arrow is cleared
            // only when it was shown.
            if (!(string.IsNullOrEmpty(_baseAction.ButtonHighlightName)
                  && string.IsNullOrEmpty(_baseAction.PanelCloseHighlight)))
            {
                KarmaManagers.InterfaceManager.ShowTutorialArrow(null);
            }
            // The tutorial window is closed only when the action carries text.
            if (!string.IsNullOrEmpty(Action.Text))
            {
                KarmaManagers.InterfaceManager.CloseWindow(PanelTypes.Tutorial);
            }
            if (arrowGO != null)
            {
                GameObject.Destroy(arrowGO.gameObject);
            }
        }
    }
}
