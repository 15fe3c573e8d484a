// Stand-in for Unity Standard Assets' first-person controller as the project customised it (UnityStandardAssets.Characters.FirstPerson.FirstPersonController, MouseLook): no input device here, so the character never moves or looks around by itself; it holds its flags, velocity and look rotations.
using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        private Quaternion _characterTargetRot;
        private Quaternion _cameraTargetRot;

        public void Init(Transform character, Transform camera)
        {
            _characterTargetRot = character.localRotation;
            _cameraTargetRot = camera.localRotation;
        }
    }

    public class FirstPersonController : MonoBehaviour
    {
        public bool CanLook = true;
        public bool CanWalk = true;

        public MouseLook MouseLook = new MouseLook();

        // Raised when the character moves: never here.
        public event Action onCharacterMoved;

        public Vector3 Velocity { get; set; }
    }
}
