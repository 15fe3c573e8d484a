using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles overall interactions between GazeTargets and GazeBehaviours
/// Each GazeTarget calls GazeManager's static functions to access information from every GazeBehaviour in the scene
/// </summary>
public class GazeManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GazeManager to wake; every static member below reads it, and only
    /// IncreaseTargetAttractivenessTemporarily checks it for null first.
    /// </summary>
    private static GazeManager instance = null;

    // List of GazeTargets in the scene
    List<GazeTarget> gazeTargetsInScene = new List<GazeTarget>();

    // List of GazeBehaviours in the scene
    List<GazeBehaviour> gazeBehavioursInScene = new List<GazeBehaviour>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (this != instance)
        {
            // Destroys only this component, not its GameObject, so a duplicate manager never
            // registers anything.
            Destroy(this);
        }
    }

    /// <summary>
    /// Adds the GazeTarget to the list
    /// </summary>
    public static void AddGazeTarget(GazeTarget target)
    {
        // Targets register in Start, so the manager's Awake must already have run; duplicates are
        // not filtered, and a target added twice is listed twice.
        instance.gazeTargetsInScene.Add(target);
    }

    /// <summary>
    /// Removes the GazeTarget from the list
    /// </summary>
    public static void RemoveGazeTarget(GazeTarget target)
    {
        // List.Remove drops only the first match and does nothing if the target is absent.
        instance.gazeTargetsInScene.Remove(target);
    }

    /// <summary>
    /// Adds the GazeBehaviour to the list
    /// </summary>
    public static void AddGazeBehaviour(GazeBehaviour behaviour)
    {
        instance.gazeBehavioursInScene.Add(behaviour);
    }

    /// <summary>
    /// Removes the GazeBehaviour from the list
    /// </summary>
    public static void RemoveGazeBehaviour(GazeBehaviour behaviour)
    {
        instance.gazeBehavioursInScene.Remove(behaviour);
    }

    /// <summary>
    /// Retrieves a list of GazeTargets that are in the line of view of the GazeBehaviour (or within a range)
    /// This method <b>clears</b> the result list
    /// </summary>
    /// <param name="agent">GazeBehaviour agent. Used as a source of information about gazing direction, field of view and GameObject</param>
    /// <param name="except">GazeTarget to ignore when doing calculations</param>
    /// <param name="result">(Out) List of GazeTargets for the agent</param>
    public static void FindGazeTargetsFor(GazeBehaviour agent, GazeTarget except, List<GazeTarget> result)
    {
        // The caller's list is reused as the output, so earlier contents are always lost.
        result.Clear();

        Vector3 myPos = agent.position;
        Vector3 myForward = agent.forwardDirection;

        for (int i = 0; i < instance.gazeTargetsInScene.Count; i++)
        {
            GazeTarget target = instance.gazeTargetsInScene[i];
            if (target != except)
            {
                // Only direction is tested, not distance: a target anywhere inside the view cone
                // counts, however far away.
                Vector3 posDiff = (target.position - myPos);

                // Vector3.Angle returns 0 to 180 degrees, so a halfFieldOfView of 180 or more
                // accepts every target; a target at the agent's own position gives a zero vector
                // and an angle of 0, so it is always accepted.
                if (Vector3.Angle(myForward, posDiff) <= agent.halfFieldOfView)
                {
                    result.Add(target);
                }
            }
        }
    }

    /// <summary>
    /// Temporarily (for 'time' seconds) increases a GazeTarget's attractiveness
    /// </summary>
    public static void IncreaseTargetAttractivenessTemporarily(GazeTarget target, float increaseAmount, float time)
    {
        // The coroutine runs on the manager, so it stops if the manager is destroyed, and the
        // added amount is then never taken back.
        if (instance != null)
            instance.StartCoroutine(instance.IncreaseTargetAttractiveness(target, increaseAmount, time));
    }

    /// <summary>
    /// Forcefully changes GazeBehaviours' target to the new one
    /// This method can be used in cases where there are multiple GazeBehaviours that should follow the GazeTarget's position, but the target changed its point to stay around
    /// </summary>
    public static void ForceChangeGazeTargetForBehaviours(GazeTarget newTarget)
    {
        for (int i = 0; i < instance.gazeBehavioursInScene.Count; i++)
        {
            instance.gazeBehavioursInScene[i].ForceChangeGazeTarget(newTarget);
        }
    }

    /// <summary>
    /// Forces the GazeBehaviours to stop gazing at the specified GazeTarget and look for a new one if the previous target was the first parameter
    /// </summary>
    public static void ForceStopLookingAtGazeTargetForBehaviours(GazeTarget gazeTarget)
    {
        for (int i = 0; i < instance.gazeBehavioursInScene.Count; i++)
        {
            GazeBehaviour behaviour = instance.gazeBehavioursInScene[i];
            if (behaviour.currentGazeTarget == gazeTarget)
            {
                behaviour.ForceUpdateGazeTarget();
            }
        }
    }

    /// <summary>
    /// Temporarily changes the GazeTarget's attractiveness (after the amount of time specified in the parameters, it resets the attractiveness back to before this method's call)
    /// </summary>
    System.Collections.IEnumerator IncreaseTargetAttractiveness(GazeTarget target, float amount, float time)
    {
        // Overlapping calls stack; each one takes back only its own amount, so attractiveness
        // returns to its earlier value once all have ended.
        target.attractiveness += amount;
        yield return new WaitForSeconds(time);
        target.attractiveness -= amount;
    }
}
