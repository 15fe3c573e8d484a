using Assets.Scripts;
using UnityEngine;

/// <summary>
/// Performs smoothed LookAt() for the character's head without using IK (just local rotations)
/// </summary>
public class HeadMovement : MonoBehaviour
{
    #region Serialized data

    [SerializeField]
    private Transform headBoneTransform;
    [SerializeField]
    private float headRotationYLimit = 50.0f;

    [SerializeField]
    private Vector3 additionalHeadRotation = Vector3.zero;

    /// <summary>
    /// Source rotation (previous frame's rotation)
    /// </summary>
    private Quaternion smoothRotation = Quaternion.identity;

    /// <summary>
    /// This rotation will be multiplied with the LookAt-ed rotation before the weight is applied
    /// </summary>
    private Quaternion additionalRotation;

    [SerializeField]
    private Transform rootTransform;

    /// <summary>
    /// Multiplied by delta time and smoothRotationModifierWithMultiplier to adjust lerp speed (bigger = faster)
    /// </summary>
    private float smoothRotationModifier = 1.7f;
    #endregion

    /// <summary>
    /// Rotation will be multiplied by this (world) to make it local
    /// </summary>
    Quaternion localToWorldMultiplier;

    /// <summary>
    /// Variable used during smoothing calculations
    /// </summary>
    float smoothRotationModifierWithMultiplier;

    /// <summary>
    /// Weight of the head rotation (defines how straight the head should LookAt() to the target)
    /// </summary>
    float lookAtWeight = 0.0f;

    /// <summary>
    /// Currently followed target
    /// </summary>
    Transform target = null;

    void Awake()
    {
        additionalRotation = Quaternion.Euler(additionalHeadRotation);
        // Captured once from the rest pose; later changes to the root or head offset are not
        // picked up.
        localToWorldMultiplier = rootTransform.rotation * Quaternion.Inverse(headBoneTransform.rotation);
        smoothRotationModifierWithMultiplier = smoothRotationModifier;
    }

    void LateUpdate()
    {
        // If the weight is not above 0, lerp the rotation back to identity
        if (lookAtWeight <= 0.0f)
        {
            // Lerp by speed times delta time; any factor of 1 or more snaps straight to the end
            // value in one frame.
            smoothRotation = Quaternion.Lerp(smoothRotation, Quaternion.identity, smoothRotationModifierWithMultiplier * KarmaTime.DeltaTime);
        }
        else if (target != null)
        {
            // rootTransform.InverseTransformDirection() calls are needed because rotation calculations must be performed in local space
            Vector3 lookAtEuler = (Quaternion.LookRotation(rootTransform.InverseTransformDirection(target.position - headBoneTransform.position)) * additionalRotation).eulerAngles;
            // Apply look at weight
            while (lookAtEuler.y > 180.0f)
            {
                // Maps yaw into (-180, 180] so that weighting and clamping work on the short way
                // round, e.g. 300 becomes -60.
                lookAtEuler.y -= 360.0f;
            }
            // Pitch and roll are mapped into [-180, 180] too, so scaling them by the weight tilts
            // the head the short way round.
            lookAtEuler.x = Mathf.DeltaAngle(0.0f, lookAtEuler.x);
            lookAtEuler.z = Mathf.DeltaAngle(0.0f, lookAtEuler.z);
            lookAtEuler *= lookAtWeight;
            // With a 50 degree limit, a 120 degree yaw at weight 0.5 becomes 60 and is then
            // clamped to 50.
            lookAtEuler.y = Mathf.Clamp(lookAtEuler.y, -headRotationYLimit, headRotationYLimit);

            Quaternion rotateTo = Quaternion.Euler(lookAtEuler);

            // Divide euler angles
            float angle;
            Vector3 axis;
            rotateTo.ToAngleAxis(out angle, out axis);
            axis = localToWorldMultiplier * axis; // Convert local to world space, applying offset from head's initial direction

            // We don't need to use InverseTransformDirection() on the axis, because that's, obviously, what we need it to be in local axis

            // Actual rotation (lerped)
            smoothRotation = Quaternion.Lerp(smoothRotation, Quaternion.AngleAxis(angle, axis), smoothRotationModifierWithMultiplier * KarmaTime.DeltaTime);
        }

        // Multiplies onto the animated pose each LateUpdate, after the Animator has written it for
        // the frame.
        headBoneTransform.localRotation *= smoothRotation; // Only apply local rotation, preserve body's world rotation
    }

    /// <summary>
    /// Changes the transform that the head should look at
    /// </summary>
    public void SetTarget(Transform target, GazeTarget.Importance targetImportance = GazeTarget.Importance.Normal)
    {
        // Importance scales speed from the current smoothRotationModifier; a later
        // SetHeadMovementSpeed01 takes effect only at the next SetTarget.
        this.target = target;

        // Apply other importance calculations
        if (targetImportance == GazeTarget.Importance.Low)
            smoothRotationModifierWithMultiplier = smoothRotationModifier * 0.66f;
        else if (targetImportance == GazeTarget.Importance.Normal)
            smoothRotationModifierWithMultiplier = smoothRotationModifier;
        else
            smoothRotationModifierWithMultiplier = smoothRotationModifier * 1.33f;
    }
    
    /// <summary>
    /// LookAt weight (in rage (0, 1))
    /// </summary>
    public void SetLookAtWeight(float weight)
    {
        weight = Mathf.Clamp01(weight);
        lookAtWeight = weight;
    }

    /// <summary>
    /// Higher values mean that the head will reach the target more quickly
    /// </summary>
    public void SetHeadMovementSpeed01(float movementSpeed)
    {
        // 1 gives 35 per second; the Lerp factor reaches 1 whenever delta time is at least 1/35
        // second.
        smoothRotationModifier = movementSpeed * 35.0f;
    }

    /// <summary>
    /// Changes local rotation of the head in addition to the gaze
    /// </summary>
    public void SetAdditionalHeadRotation(Vector3 localEulerAngles)
    {
        additionalRotation = Quaternion.Euler(localEulerAngles);
    }
    [ContextMenu("Test")]
    void Asd()
    {
        // We need local axis. To get it, we need to "convert" world axis by inverting their rotation
        // We're ignoring any offsets of root object, that's why we have to account for offset to use proper axis
        Debug.Log((rootTransform.rotation * Quaternion.Inverse(headBoneTransform.rotation)).eulerAngles);
    }
}
