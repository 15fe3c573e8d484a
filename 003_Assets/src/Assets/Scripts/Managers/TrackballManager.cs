/*
 * Dragging calls CreateTempTrackball repeatedly. The first call instantiates the trackball prefab
 * at the press point, and every call recomputes the rotation from the pointer's current offset.
 * RemoveTempTrackball destroys the trackball and zeroes the rotation. GetTrackballRotation returns
 * whatever value was set last, including one set through SetTrackBallRotation.
 */
using UnityEngine;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// Camera rotation by dragging: a temporary trackball is placed where the press began, and the
    /// pointer's offset from it, as a fraction of the screen size, is the rotation.
    /// </summary>
    public class TrackballManager : ITrackballManager
    {
        private readonly IInterfaceManager _interfaceManager;
        private readonly TeacherAvatar _teacherAvatar;
        private GameObject _tempTrackball;
        private Vector2 _rotation;

        public event AxisUpdate OnAxisUpdate;
        public event StopTeacherAvatar OnStopTeacherAvatar;

        public TrackballManager(IInterfaceManager interfaceManager, TeacherAvatar teacherAvatar)
        {
            _interfaceManager = interfaceManager;
            _teacherAvatar = teacherAvatar;
        }

        public void CreateTempTrackball(Vector3 mouseDownPos, TeacherAvatar teacherAvatar)
        {
            if (_tempTrackball == null)
            {
                _tempTrackball = CreateSimpleTrackball(mouseDownPos);
            }

            var offset = Input.mousePosition - mouseDownPos;
            // Example: on a 1920 x 1080 screen, dragging 192 pixels right and 108 down gives (0.1,
            // -0.1), because screen y grows upward.
            _rotation = new Vector2(offset.x / Screen.width, offset.y / Screen.height);
        }

        public void RemoveTempTrackball()
        {
            if (_tempTrackball != null)
            {
                Object.Destroy(_tempTrackball);
                _tempTrackball = null;
            }
            // The rotation is zeroed even when no trackball exists, so reading it after a removal
            // gives no rotation.
            _rotation = Vector2.zero;
        }

        public Vector2 GetTrackballRotation()
        {
            return _rotation;
        }

        public void SetTrackBallRotation(Vector2 relativePos)
        {
            _rotation = relativePos;
        }

        /// <summary>
        /// The press point arrives as a Vector2, so its z is dropped and the trackball is placed at
        /// z 0.
        /// </summary>
        public GameObject CreateSimpleTrackball(Vector2 Pos)
        {
            var trackball = Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.Trackball));
            trackball.transform.position = Pos;
            return trackball;
        }
    }
}
