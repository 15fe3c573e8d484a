using System.Collections;
using Assets.Scripts;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Handles interactions between Teacher GameObject (and its GazeTarget) and students
/// </summary>
public class TeacherGazeInteractions : MonoBehaviour
{
    /// <summary>
    /// teacherGazeTarget and OnShout read this without a null check.
    /// </summary>
    private static TeacherGazeInteractions instance = null;

    [SerializeField]
    GazeTarget gazeTarget;

    IEnumerator shoutCoroutine = null;

    /// <summary>
    /// Infinity means no reset is pending; OnTeacherMoved pushes the deadline 2 seconds ahead on
    /// every move.
    /// </summary>
    float movementResetTime = float.PositiveInfinity;


    /// <summary>
    /// Built once and reused by every shout.
    /// </summary>
    WaitForSeconds shoutEffectWaitTimer = new WaitForSeconds(10.0f);

    /// <summary>
    /// The GazeTarget component that is associated with the Teacher GameObject
    /// </summary>
    public static GazeTarget teacherGazeTarget { get { return instance.gazeTarget; } }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (this != instance)
        {
            Debug.LogError("Multiple teachers in scene!");
            Destroy(this);
        }
    }

    private void Start()
    {
        // Subscribed in Start, after every Awake, so characterController must already be assigned.
        characterController.onCharacterMoved += OnTeacherMoved;
    }

    /// <summary>
    /// Lets the Gaze system know that the teacher is moving at the moment
    /// </summary>
    public void OnTeacherMoved()
    {
        movementResetTime = KarmaTime.Time + 2.0f;
        gazeTarget.isMoving = true;
    }

    private void Update()
    {
        if (KarmaTime.Time >= movementResetTime)
        {
            gazeTarget.isMoving = false;
            movementResetTime = float.PositiveInfinity;
        }
    }

    [SerializeField]
    FirstPersonController characterController;

    /// <summary>
    /// Called when the Teacher shouts
    /// </summary>
    public static void OnShout()
    {
        if (instance.shoutCoroutine == null)
        {
            // The stored handle blocks overlapping shouts, so attractiveness is raised by 10 only
            // once at a time.
            instance.shoutCoroutine = instance.ShoutCoroutine();
            instance.StartCoroutine(instance.shoutCoroutine);
        }
    }

    /// <summary>
    /// Lets all students know that they should look at the Teacher for some amount of time after they shout
    /// </summary>
    IEnumerator ShoutCoroutine()
    {
        gazeTarget.attractiveness += 10.0f;
        GazeManager.ForceChangeGazeTargetForBehaviours(gazeTarget);
        yield return shoutEffectWaitTimer;
        gazeTarget.attractiveness -= 10.0f;
        // If the coroutine is stopped before this line, the handle is never cleared and later
        // shouts are ignored.
        shoutCoroutine = null;
    }
}
