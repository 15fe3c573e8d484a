/*
 * Blends animator layer 1 in while this state is active and out after it ends, and marks a student
 * avatar as sitting on entry. Entry and exit each stop the other's coroutine before starting their
 * own, so only one fade changes the layer weight at a time.
 */
using System.Collections;
using Assets.Scripts;
using UnityEngine;

public class SitIdleNode : StateMachineBehaviour
{
    float _waitingTime;

    private IEnumerator IEnumeratorWaitEnableSitLayer;
    private IEnumerator IEnumeratorWaitDisableSitLayer;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StudentAvatar avatar = animator.GetComponent<StudentAvatar>();
        if (avatar)
        {
            avatar.SitStandState = SitStandState.Sitting;
        }

        CoroutineStarter.StopCoroutine(IEnumeratorWaitDisableSitLayer);
        IEnumeratorWaitEnableSitLayer = WaitEnableSitLayer(animator);
        CoroutineStarter.StartCoroutine(IEnumeratorWaitEnableSitLayer);
    }

    IEnumerator WaitEnableSitLayer(Animator animator)
    {
        while (animator.GetLayerWeight(1) < 1)
        {
            // Adds 0.005 per frame, so a full fade-in from 0 takes 200 frames. The clamp lets the
            // weight land on exactly 1, which ends the loop.
            float target = animator.GetLayerWeight(1) + 0.005f;
            if (target > 1)
                target = 1f;
            animator.SetLayerWeight(1, target);
            yield return null;
        }
    }

    IEnumerator WaitDisableSitLayer(Animator animator)
    {
        while (animator.GetLayerWeight(1) > 0)
        {
            // Fades out ten times faster: 0.05 per frame, or 20 frames from full weight.
            float target = animator.GetLayerWeight(1) - 0.05f;
            if (target < 0)
                target = 0f;
            animator.SetLayerWeight(1, target);
            yield return null;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        CoroutineStarter.StopCoroutine(IEnumeratorWaitEnableSitLayer);
        IEnumeratorWaitDisableSitLayer = WaitDisableSitLayer(animator);
        CoroutineStarter.StartCoroutine(IEnumeratorWaitDisableSitLayer);
    }
}
