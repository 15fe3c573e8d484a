/*
 * Contract for mouse input whose Update receives the event manager. It exposes events for teacher
 * movement and rotation, camera unfocus, clicks on empty space, students or floor, opening either
 * board, and eye contact. It also exposes the eye-contacted and highlighted students.
 */
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public delegate void RotateTeacher(float vertRotate, float horzRotate);

    public delegate void UnfocusCam();

    public delegate void ClickEmpty();

    /// <summary>
    /// Passes a KeyCode modifier along with the clicked student.
    /// </summary>
    public delegate void ClickStudent(StudentAvatar studentAvatar, KeyCode modifier);

    public delegate void ClickFloor(Vector3 hitPoint);

    public delegate void EstablishEyeContact(StudentAvatar studentAvatar);

    public delegate void OpenSmartBoard();

    public delegate void OpenBlackBoard();

    public interface IMouseManager
    {
        // For when the teacher avatar needs to be overriden (Tutorial), which can be done by WASD
        event StopTeacherAvatar OnStopTeacherAvatar;

        event AxisUpdate OnAxisUpdate;
        event RotateTeacher OnRotateTeacher;
        event UnfocusCam OnUnfocusCam;

        event ClickEmpty OnClickEmpty;
        event ClickStudent OnClickStudent;
        event ClickFloor OnClickFloor;
        event OpenSmartBoard OnOpenSmartBoard;
        event OpenBlackBoard OnOpenBlackBoard;
        event EstablishEyeContact OnEstablishEyeContact;

        /// <summary>
        /// These are read-only here; only the implementation changes them.
        /// </summary>
        StudentAvatar EyeContactedStudent { get; }
        StudentAvatar HighlightedStudent { get; }

        void Update(IEventManager eventManager);
    }
}
