/*
 * On state entry, sets AnimationSelector to a random variant from 1 to 3, since the integer
 * Random.Range excludes its maximum.
 */
using UnityEngine;

public class InitTalkNode : StateMachineBehaviour
{
    float _waitingTime;
    const int subAnimCount = 3;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("AnimationSelector", Random.Range(1, subAnimCount + 1));
    }
}
