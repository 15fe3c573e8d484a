/*
 * Animator state behaviours that keep a student avatar's sit/stand data in step with its animation
 * states. StandIdleNode marks the avatar as standing when its state starts. StandNode moves the
 * avatar's chair to the desk's standing slot while its state runs, then snaps the chair onto that
 * slot when the state ends.
 */
using Assets.Scripts;
using UnityEngine;
using Random = System.Random;

/**
 * See https://docs.unity3d.com/Manual/StateMachineBehaviours.html 
 **/

public class StandIdleNode : StateMachineBehaviour
{
    /// <summary>
    /// Only _avatar is ever set; it is read from the animator's own GameObject on entry.
    /// </summary>
    StudentAvatar _avatar;
    Transform _chair;
    Transform _chairTargetPos;
    Transform _avatarTargetPos;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<StudentAvatar>() != null)
        {
            _avatar = animator.GetComponent<StudentAvatar>();
            _avatar.SitStandState = SitStandState.Standing;
        }

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
public class StandNode : StateMachineBehaviour
{
    StudentAvatar _avatar;
    Transform _chair;
    Transform _chairTargetPos;

    float animationTime;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<StudentAvatar>() != null)
        {
            _avatar = animator.GetComponent<StudentAvatar>();
            _chair = _avatar.PersonalEnvironment.Chair;
            // The chair is moved toward this slot, so both must be set on the avatar's
            // PersonalEnvironment before this state runs.
            _chairTargetPos = _avatar.PersonalEnvironment.DeskStandPosSlot;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<StudentAvatar>() != null)
        {
            // Moves the chair only while it is more than 0.01 units from the slot.
            if (Vector3.Distance(_chair.transform.position, _chairTargetPos.position) > 0.01f)
            {
                _chair.transform.position = Vector3.Lerp(_chair.transform.position, _chairTargetPos.position, animationTime);
            }
            // The lerp factor grows slowly: at 60 fps it rises by about 0.05 per second, and at 1
            // or more the lerp lands on the target.
            animationTime += Time.deltaTime * 0.05f;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<StudentAvatar>() != null)
        {
            // Snaps both position and rotation, so the chair ends exactly on the slot even if the
            // state is left before the lerp arrives.
            _chair.transform.position = _chairTargetPos.position;
            _chair.transform.rotation = _chairTargetPos.rotation;
        }
    }
}
