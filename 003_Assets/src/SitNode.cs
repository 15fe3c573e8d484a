/*
 * Moves a student avatar and its chair into the seated position while this state plays. Entry
 * caches the avatar, its chair and the two target slots, and starts a one-second timer. Each
 * update eases the chair and avatar toward their slots, and exit snaps both exactly onto them.
 */
using System.Collections;
using Assets.Scripts;
using UnityEngine;

public class SitNode : StateMachineBehaviour
{
    private Assets.Scripts.StudentAvatar _avatar;
    private Transform _chair;
    private Transform _chairTargetPos;
    private Transform _avatarTargetPos;
    private bool _isFinishSitAnim;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<Assets.Scripts.StudentAvatar>() != null)
        {
            _avatar = animator.GetComponent<Assets.Scripts.StudentAvatar>();
            _chair = _avatar.PersonalEnvironment.Chair;

            _chairTargetPos = _avatar.PersonalEnvironment.DeskSitPosSlot;
            _avatarTargetPos = _avatar.PersonalEnvironment.ChairSitSlot;

            CoroutineStarter.StartCoroutine(WaitSitAnim());
            // Clearing the flag after starting the timer is fine, because the coroutine waits its
            // full second before setting it.
            _isFinishSitAnim = false;
        }
    }

    IEnumerator WaitSitAnim()
    {
        yield return new WaitForSeconds(1.0f);
        _isFinishSitAnim = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<Assets.Scripts.StudentAvatar>() != null || _isFinishSitAnim)
        {
            if (Vector3.Distance(_chair.transform.position, _chairTargetPos.position) > 0.01f)
            {
                // Lerp with deltaTime × 3 closes about 5% of the remaining gap per frame at 60 fps
                // (about 17% for the avatar's × 10), so motion slows near the slot. The 0.01
                // threshold stops it once it is close enough.
                _chair.transform.position = Vector3.Lerp(_chair.transform.position, _chairTargetPos.position, Time.deltaTime * 3f);
            }

            if (Vector3.Distance(_avatar.transform.position, _avatarTargetPos.position) > 0.01f)
            {
                _avatar.transform.position = Vector3.Lerp(_avatar.transform.position, _avatarTargetPos.position, Time.deltaTime * 10f);
                _avatar.transform.rotation = Quaternion.Slerp(_avatar.transform.rotation, _avatarTargetPos.rotation, Time.deltaTime * 10f);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (animator.GetComponent<Assets.Scripts.StudentAvatar>() != null)
        {
            // Exit also sets the chair's rotation, which the update never eases.
            _chair.transform.position = _chairTargetPos.position;
            _chair.transform.rotation = _chairTargetPos.rotation;

            _avatar.transform.position = _avatarTargetPos.position;
            _avatar.transform.rotation = _avatarTargetPos.rotation;
        }
    }
}
