/*
 * Declares a student-unfocus delegate and the RuleSet values passed to CloseAllWindows and
 * ShowAllWindows.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public delegate void OnStudentForceUnfocusHandler(StudentAvatar avatar);

    public enum RuleSet { ClickStudent, ClickEmpty, CameraRotate, Walk, SettingsQuit, StudentClicked, LectureStart, Activity, MobileActivity, MobileClickStudent }
}
