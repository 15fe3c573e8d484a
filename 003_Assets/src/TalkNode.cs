using Assets.Scripts;
using UnityEngine;
using Random = UnityEngine.Random;

/**
 * See https://docs.unity3d.com/Manual/StateMachineBehaviours.html 
 **/
public class TalkNode : StateMachineBehaviour
{
    SkinnedMeshRenderer meshRenderer;
    float time = 1;


    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
        meshRenderer = animator.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
 
        // Re-rolls the mouth shape about every 100 ms; time starts at 1 so the first update
        // changes it at once.
        if (time >= 0.1) //change shape each 100ms
        {
            // Random.Range with ints excludes the upper bound, so index is 1 or 2 and value is 0
            // to 79.
            int index = Random.Range(1, 3); //mouth (1 and 2)
            int value = Random.Range(0, 80);

            // Meshes with too few blend shapes are skipped rather than indexed out of range.
            if (index < meshRenderer.sharedMesh.blendShapeCount)
            {
                meshRenderer.SetBlendShapeWeight(index, value);
            }
            time = 0f;
        }
        time += Time.deltaTime;
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Clears every blend shape so the mouth does not stay open after talking.
        for (int i=0; i<meshRenderer.sharedMesh.blendShapeCount; i++) //reset
		{
			meshRenderer.SetBlendShapeWeight(i, 0);
		}
    }
}
