/*
 * Shows or hides a tutorial text window or a named panel, and waits until the step is acknowledged
 * through _panelOk. The enable path resolves the display rect, points the tutorial arrow and may
 * set progress counters. It then picks how acknowledgement arrives (button click, timed skip or
 * tutorial-panel close) and finally shows the text or window. The disable path closes the tutorial
 * window, clears the arrow and is acknowledged at once. Execute leaves completion to the inherited
 * timing when the OK button is disabled; otherwise it waits for the flag or the Space key.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.LectureFlowNamespace;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Actions
{
    public class TutorialTogglePanelExecutable : TutorialExecutableAction
    {
        private bool _panelOk;
        /// <summary>
        /// The delay, in seconds, that SkipPanelInSeconds waits before acknowledging automatically.
        /// </summary>
        private float _skipTime = 6f;

        private TutorialTogglePanel _baseAction;

        public override void Starting()
        {
            Duration = float.MaxValue;
            UseKarmaTime = false;
            _baseAction = ActionAs<TutorialTogglePanel>();

            if( _baseAction.ToggleType == TutorialToggleType.Enable )
            {
                TutorialRect panelTutorialRect = _baseAction.TutorialRect;

                // Make sure the rect is defined
                if( panelTutorialRect.anchMaxX == 0f && panelTutorialRect.anchMaxY == 0f && panelTutorialRect.anchMinX == 0f && panelTutorialRect.anchMinY == 0f )
                {
                    TutorialRect defaultRect = new TutorialRect(0.3f, 0.2f, 0.7f, 0.7f);
                    panelTutorialRect = defaultRect;
                }

                // The rect is rebuilt field by field in min-then-max order, the same order the
                // default uses.
                TutorialRect convertedTutorialRect = new TutorialRect(panelTutorialRect.anchMinX, panelTutorialRect.anchMinY, panelTutorialRect.anchMaxX, panelTutorialRect.anchMaxY);

                if( !string.IsNullOrEmpty( _baseAction.HighlightedPanel ) )
                {
                    KarmaManagers.InterfaceManager.ShowTutorialArrow( _baseAction.HighlightedPanel );
                    // These progress counters are set to absolute values 3 and 4, not incremented,
                    // and each flag makes its assignment happen only once.
                    if( !KarmaManagers.InterfaceManager.MisbehaviourCompleted && _baseAction.HighlightedPanel == "Timeline")
                    {
                        KarmaManagers.InterfaceManager.MisbehaviourCompleted = true;
                        KarmaManagers.InterfaceManager.CompletedTutorialPartCount = 3;
                    }
                    else if (!KarmaManagers.InterfaceManager.TimelineCompleted && _baseAction.HighlightedPanel == "Button_QuitConfirmation")
                    {
                        KarmaManagers.InterfaceManager.TimelineCompleted = true;
                        KarmaManagers.InterfaceManager.CompletedTutorialPartCount = 4;
                    }
                }
                Debug.Log(_baseAction.Text);
                // For these text ids, the step ends when the highlighted button is clicked, or by
                // a timed skip when there is no highlighted panel, or when the tutorial panel
                // closes.
                if (_baseAction.Text == "TutorialText106" || _baseAction.Text == "TutorialText108" || _baseAction.Text == "TutorialText109"
                    || _baseAction.Text == "TutorialText104" || _baseAction.Text == "TutorialText86" || _baseAction.Text == "TutorialText96"
                    || _baseAction.Text == "TutorialText36")
                {

                    if (_baseAction != null && !string.IsNullOrEmpty(_baseAction.HighlightedPanel))
                    {
                        // The highlighted object must exist for GameObject.Find to return it, and
                        // only a Button component on it gets the click listener.
                        Button button = GameObject.Find(_baseAction.HighlightedPanel).GetComponent<Button>();
                        if (button != null)
                        {
                            button.onClick.AddListener(delegate
                            {
                                _panelOk = true;
                            });
                        }
                    }
                    else
                    {
                        CoroutineStarter.StartCoroutine(SkipPanelInSeconds(_skipTime));
                    }

                    KarmaManagers.InterfaceManager.PanelClosed += type =>
                    {
                        if (type == PanelTypes.Tutorial) _panelOk = true;
                    };

                }
                else if( _baseAction.ButtonDisabled )
                {
                    // With no OK button, the step lasts three seconds, because Execute hands off
                    // to the inherited timing.
                    Duration = 3f;
                }
                else
                {
                    KarmaManagers.InterfaceManager.PanelClosed += type =>
                    {
                        if (type == PanelTypes.Tutorial) _panelOk = true;
                    };
                }
                // An empty PanelToToggle shows tutorial text, with an OK button unless
                // ButtonDisabled. Otherwise the named panel is opened.
                if( string.IsNullOrEmpty( _baseAction.PanelToToggle ) )
                {
                    KarmaManagers.InterfaceManager.ShowTutorialText(
                        convertedTutorialRect,
                        _baseAction.Text,
                        !_baseAction.ButtonDisabled,
                        _baseAction.Title
                    );
                }
                else
                {
                    KarmaManagers.InterfaceManager.ShowWindow( Util.GetEnum<PanelTypes>( _baseAction.PanelToToggle ) );
                }
            }
            else
            {
                KarmaManagers.InterfaceManager.CloseWindow( PanelTypes.Tutorial );
                KarmaManagers.InterfaceManager.ShowTutorialArrow( null );
                // The disable path is acknowledged immediately, so it succeeds on the first poll.
                _panelOk = true;
            }

            base.Starting();
        }

        protected override ActionState Execute()
        {
            if( _baseAction.ButtonDisabled )
            {
                return base.Execute();
            }

            // The Space key acknowledges the step as an alternative to the panel or button events.
            if( Input.GetKeyDown( KeyCode.Space ) )
            {
                _panelOk = true;
            }
            return _panelOk ? ActionState.Success : ActionState.Active;
        }

        /// <summary>
        /// Sets _panelOk after the given number of seconds unless something else already set it.
        /// </summary>
        IEnumerator SkipPanelInSeconds(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (!_panelOk)
            {
                _panelOk = true;
            }
                yield return null;
        }
    }
}
