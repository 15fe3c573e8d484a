using UnityEngine;

namespace Assets.Scripts
{
    public delegate void OnStudentForceUnfocusHandler(StudentAvatar avatar);
}
