using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public interface ITrackballManager
    {
        event AxisUpdate OnAxisUpdate;
        event StopTeacherAvatar OnStopTeacherAvatar;

        //Creates the trackball on the mouse position for desktop
        void CreateTempTrackball(Vector3 mouseDownPos, TeacherAvatar teacherAvatar);

        //Removes the trackball when mouse up for Mobile
        void RemoveTempTrackball();

        //Gets trackball position from cursor for desktop
        Vector2 GetTrackballRotation();

        /// <summary>
        /// Setter counterpart of GetTrackballRotation; both use a Vector2.
        /// </summary>
        void SetTrackBallRotation(Vector2 relativePos);

        /// <summary>
        /// Unlike CreateTempTrackball, returns the GameObject it creates.
        /// </summary>
        GameObject CreateSimpleTrackball(Vector2 Pos);
    }
}
