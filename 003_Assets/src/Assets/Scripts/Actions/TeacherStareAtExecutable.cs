/*
 * Teacher action that turns the first-person teacher toward a named look point. Starting switches
 * off the first-person controller so player input does not move the view, finds the look point and
 * computes target rotations. Execute turns the body and camera a step each tick until both are
 * aligned. Completing switches the controller back on.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class TeacherStareAtExecutable : TeacherExecutableAction
    {
        private GameObject teacherCamera;
        private Quaternion characterTargetRotation;
        private Quaternion cameraTargetRotation;
        private Vector3 lookPosition;

        public TeacherStareAtExecutable() : base()
        {
            this.Action = new TeacherStareAt();
            // Duration is int.MaxValue seconds, so in practice the action ends when Execute
            // returns Success.
            Duration = int.MaxValue;
        }

        public override void Starting()
        {
            TeacherActor.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
            teacherCamera = TeacherActor.transform.Find("FirstPersonCharacter").gameObject;
            
            GameObject lookingTarget = GameObject.Find(ActionAs<TeacherStareAt>().Lookpoint);
            if (lookingTarget != null)
            {
                lookPosition = lookingTarget.transform.position;
            }
            else
            {
                // Without the look point, the teacher turns toward the world origin instead.
                lookPosition = Vector3.zero;
                Debug.LogError("lookpoint yok!");
            }
            // The body direction is flattened onto the plane perpendicular to the actor's up axis,
            // so the body only yaws. The camera direction is flattened onto the plane
            // perpendicular to the camera's right axis, so the camera only pitches.
            Vector3 target = Vector3.ProjectOnPlane(lookPosition - Actor.transform.position, Actor.transform.up).normalized;
            characterTargetRotation = Quaternion.LookRotation(target);

            Vector3 cameraTarget = Vector3.ProjectOnPlane(lookPosition - teacherCamera.transform.position, teacherCamera.transform.right).normalized;
            cameraTargetRotation = Quaternion.LookRotation(cameraTarget);
        }

        protected override ActionState Execute()
        {

            // Both rotations must be within 0.5 degrees of their targets. MouseLook.Init then
            // takes the current body and camera rotations as its own, so re-enabling the
            // controller keeps the new view.
            if (Quaternion.Angle(Actor.transform.rotation, characterTargetRotation) < 0.5f && Quaternion.Angle(teacherCamera.transform.rotation, cameraTargetRotation) < 0.5f)
            {
                TeacherActor.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().MouseLook.Init(Actor.transform, teacherCamera.transform);

                return ActionState.Success;
            }

            // Targets are recomputed each tick because the body and camera transforms change as
            // they turn. Each Slerp moves a fraction of DeltaTime × 5 toward its target, about
            // 0.083 at 60 frames per second.
            Vector3 target = Vector3.ProjectOnPlane(lookPosition - Actor.transform.position, Actor.transform.up).normalized;
            characterTargetRotation = Quaternion.LookRotation(target);
            Actor.transform.rotation = Quaternion.Slerp(Actor.transform.rotation, characterTargetRotation, KarmaTime.DeltaTime * 5f);

            Vector3 cameraTarget = Vector3.ProjectOnPlane(lookPosition - teacherCamera.transform.position, teacherCamera.transform.right).normalized;
            cameraTargetRotation = Quaternion.LookRotation(cameraTarget);
            teacherCamera.transform.rotation = Quaternion.Slerp(teacherCamera.transform.rotation, cameraTargetRotation, KarmaTime.DeltaTime * 5f);

            return ActionState.Active;
        }

        public override void Completing()
        {
            TeacherActor.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;
        }
    }
}
