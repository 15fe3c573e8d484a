/*
 * On state entry, sets AnimationSelector to a random variant; with one variant this is always 1.
 */
using UnityEngine;
public class InitHaveQuestionNode : StateMachineBehaviour
{
    float _waitingTime;
    const int subAnimCount = 1;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("AnimationSelector", Random.Range(1, subAnimCount + 1));
    }
}
