/*
 * Handles per-frame input for the Spec avatar. A ray through the centre of its camera picks the
 * student under the screen centre, which is then highlighted and shown in a tooltip. While the
 * interface manager's IsEnabled is false, the mouse rotator is turned back on and the avatar's
 * remembered enabled state is restored. In that state a click on the student opens its log with
 * Left Shift held, or otherwise its controller window with a camera zoom. IsEnabled thus works as
 * the shared switch between mouse look and UI mode.
 */
using UnityEngine;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityStandardAssets.Utility;

namespace Assets.Scripts.Managers
{
    public class SpecInputManager : IInputManager
    {
        private readonly IStudentManager _studentManager;
        private readonly IInterfaceManager _interfaceManager;
        private readonly SpecAvatar _specAvatar;
        /// <summary>
        /// Holds the enabled state last chosen with Space, which is reapplied to the avatar on
        /// every frame while the interface is closed.
        /// </summary>
        private bool _previousState;
        private StudentAvatar _highlightedStudent;
        private readonly Vector3 _midScreen;
        private readonly int _triggerlayerMask;
        private readonly Camera _specCam;
        private readonly SimpleMouseRotator _mouseRotator;

        public SpecInputManager(IStudentManager sm, IInterfaceManager im, SpecAvatar spec, bool? canInteract)
        {
            _studentManager = sm;
            _interfaceManager = im;
            _specAvatar = spec;
            _mouseRotator = spec.GetComponent<SimpleMouseRotator>();
            _mouseRotator.enabled = true;
            _previousState = spec.IsEnabled;
            // A null canInteract leaves CanInteract at its default of false.
            if (canInteract != null)
            {
                CanInteract = (bool)canInteract;
            }
            _specAvatar.MouseMovements = true;
            _specCam = spec.GetComponent<Camera>();
            // The screen centre in pixels, for example (960, 540) on a 1920x1080 screen. It is
            // captured once here and is not recomputed if the resolution changes.
            _midScreen = new Vector3(Screen.width / 2f, Screen.height / 2f);
            // If the three volume layers were 8, 9 and 10, the mask would be 0x700. Update passes
            // its complement, so the ray goes through those volumes and stops at anything else.
            _triggerlayerMask =
                (1 << LayerMask.NameToLayer("TriggerVolume")) |
                (1 << LayerMask.NameToLayer("CorridorVolume")) |
                (1 << LayerMask.NameToLayer("ClassroomVolume"));
        }


        public bool CanInteract { get; set; }

        public void Update()
        {
            var ray = _specCam.ScreenPointToRay(_midScreen);

            RaycastHit hit;
            StudentAvatar student = null;
            if (Physics.Raycast(ray, out hit, float.MaxValue, ~_triggerlayerMask))
            {
                student = hit.transform.GetComponent<StudentAvatar>();
                if (student != null)
                {
                    if (!_interfaceManager.IsEnabled)
                    {
                        _interfaceManager.ShowStudentTooltip(true, student);
                    }
                    // The highlight only moves when the hovered student changes, and the previous
                    // student is cleared first so that at most one is highlighted.
                    if (student != _highlightedStudent)
                    {
                        if (_highlightedStudent)
                            _highlightedStudent.Highlighted = false;

                        student.Highlighted = true;
                        _highlightedStudent = student;
                    }
                }
                else
                {
                    // The ray hit something that is not a student, so the highlight and tooltip
                    // are cleared just as when nothing is hit.
                    if (_highlightedStudent != null)
                    {
                        _highlightedStudent.Highlighted = false;
                    }
                    _highlightedStudent = null;
                    _interfaceManager.ShowStudentTooltip(false);
                }
            }
            else
            {
                if (_highlightedStudent != null)
                {
                    _highlightedStudent.Highlighted = false;
                }
                _highlightedStudent = null;
                _interfaceManager.ShowStudentTooltip(false);
            }

            Debug.Log("Interface Manager State : " + _interfaceManager.IsEnabled);
            if (!_interfaceManager.IsEnabled)
            {
                _mouseRotator.enabled = true;
                _specAvatar.IsEnabled = _previousState;
                Debug.Log("Returned to Previous State :" + _previousState);
                if (Input.GetMouseButtonDown(0))
                {
                    Debug.Log("Mouse Clicked!");
                    // student comes from this frame's raycast, so a click only counts on a hovered
                    // student that is not moving. IsEnabled is set first, which puts the interface
                    // into UI mode before either window opens.
                    if ((student != null) && (!student.IsMoving))
                    {
                        _interfaceManager.IsEnabled = true;
                        if (Input.GetKey(KeyCode.LeftShift))
                        {
                            _interfaceManager.ShowStudentLog(student);
                        }
                        else
                        {
                            PlayButtonSound.PlaySound1Static();

                            _studentManager.ShowStudentControllerWindow(student, CanInteract);
                            _specAvatar.FocusZoomAt(student.TeacherFocus);
                            // The rotator stays off until a later frame finds the interface closed
                            // again and re-enables it.
                            _mouseRotator.enabled = false;
                            Debug.Log("Mouse Movements Closed");
                        }
                    }
                }
                // Space is only read while the interface is closed. The new state is stored so
                // that later frames keep it.
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    _specAvatar.IsEnabled = !_specAvatar.IsEnabled;
                    _previousState = _specAvatar.IsEnabled;
                    Debug.Log("Previous State :" + _previousState);
                }
            }

            // Enter is forwarded whether or not the interface is open.
            if (Input.GetKeyDown(KeyCode.Return))
            {
                _interfaceManager.OnPressedEnter();
            }
        }
    }
}
