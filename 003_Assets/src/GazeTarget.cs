using UnityEngine;

/// <summary>
/// Represents a target that can be looked at by GazeBehaviours (based on available interest in them and stuff)
/// </summary>
[DisallowMultipleComponent]
public class GazeTarget : MonoBehaviour
{
    /// <summary>
    /// Is the target moving?
    /// </summary>
    [System.NonSerialized]
    public bool isMoving = false;

    /// <summary>
    /// Must be assigned; position and forwardDirection read it without a null check.
    /// </summary>
    [SerializeField]
    private Transform rootTransform;

    /// <summary>
    /// Refreshed only in Update, so before the first Update it is Vector3.zero.
    /// </summary>
    private Vector3 _ForwardDirection;

    /// <summary>
    /// Shouting raises this by 10 and closing the board raises it by 1.5, so values above 1 are
    /// expected for a while.
    /// </summary>
    [Header("In range [0,1] in normal circumstances")]
    public float attractiveness = 1.0f;

    [Header("Affects minimum gaze duration of behaviours")]
    public float gazeTimeMultiplier = 1.0f;

    [Header("How fast will behaviours lose interest on this target")]
    public float interestLoseMultiplier = 1.0f;

    [Header("Affects behaviours' head rotation speed")]
    public Importance targetImportance = Importance.Normal;

    [Header("Other settings")]
    [SerializeField]
    private bool isHumanTarget = true;

    // Used to get information about the presence of human figures near the GazeBehaviour
    public bool isHuman { get { return isHumanTarget; } }
    public Vector3 position { get { return rootTransform.position;  } }
    public Vector3 forwardDirection { get { return _ForwardDirection; } }

    private void Start()
    {
        // Registered in Start rather than Awake so the GazeManager singleton already exists.
        GazeManager.AddGazeTarget(this);
    }

    private void Update()
    {
        _ForwardDirection = rootTransform.forward;
    }

    private void OnDestroy()
    {
        GazeManager.RemoveGazeTarget(this);
    }

    public enum Importance { Low, Normal, High }
}
