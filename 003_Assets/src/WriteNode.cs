using UnityEngine;
using System;
using Random = UnityEngine.Random;

/**
 * See https://docs.unity3d.com/Manual/StateMachineBehaviours.html 
 **/
public class WriteNode : StateMachineBehaviour
{
    private float _waitingTime;

    // Set this to the number of different sub-animations in the write state
    private const int subAnimCount = 3;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Upper bound is exclusive, so this picks 1 to subAnimCount inclusive.
        animator.SetInteger("AnimationSelector", Random.Range(1, subAnimCount + 1));
    }
}
