/*
 * Sets blend shape 0 of the character's first skinned mesh to full weight while this animator
 * state runs, and back to zero on exit.
 */
using UnityEngine;

public class SleepNode : StateMachineBehaviour
{
    SkinnedMeshRenderer meshRenderer;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        meshRenderer = animator.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        meshRenderer.SetBlendShapeWeight(0, 100f);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        meshRenderer.SetBlendShapeWeight(0, 0f);
    }
}
