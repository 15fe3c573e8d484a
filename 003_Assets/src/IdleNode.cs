/*
 * Switches to a different random variant after a random wait of 40 to 59 seconds. The wait runs
 * through CoroutineStarter because a StateMachineBehaviour cannot start coroutines itself.
 */
using System.Collections;
using Assets.Scripts;
using UnityEngine;

public class IdleNode : StateMachineBehaviour
{
    float _waitingTime;
    const int subAnimCount = 7;
    int currentAnimIndex;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        currentAnimIndex = animator.GetInteger("AnimationSelector");
        _waitingTime = Random.Range(40, 60);
        CoroutineStarter.StartCoroutine(WaitAnimation(_waitingTime, animator));

    }

    IEnumerator WaitAnimation(float lenght, Animator animator)
    {
        yield return new WaitForSeconds(lenght);

        int nextAnimIndex;

        // Retries until the pick among 1 to 7 differs from the index read on entry; the wait is
        // not cancelled if the state exits first.
        do
        { nextAnimIndex = Random.Range(1, subAnimCount + 1); }
        while (currentAnimIndex == nextAnimIndex);

        if (animator)
        {
            animator.SetInteger("AnimationSelector", nextAnimIndex);
        }

    }
}
