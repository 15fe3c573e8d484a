/*
 * Chooses what each student looks at and drives the head controller toward it. When the current
 * gaze has lasted its minimum duration, the check interval has elapsed and the Animator is in an
 * idle-like state, it gets candidates from GazeManager and scores each by weighted proximity,
 * movement, orientation and attractiveness times a per-target interest multiplier. The best one is
 * taken, or none if it scores below shyness. Interest in the watched target decays each frame
 * while others recover, which moves the gaze on; OnGazeTargetChanged changes target, look-at
 * weight and minimum duration together.
 */
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;

// Lets us to look to something periodically
public class GazeBehaviour : MonoBehaviour 
{
    
    /// <summary>
    /// Full cone in degrees; Awake halves it, and targets beyond the half angle get no orientation
    /// score.
    /// </summary>
    [Range(0, 360)]
    [SerializeField]
    private float fieldOfView = 200;

    // Student shyness. Lesser looks things more periodically
    [Range(0, 1)]
    [SerializeField]
    private float shyness = 0.3f;

    // Minimum time for a student to gaze. Randomized a bit with 3 +- 1 = [2,4]
    [SerializeField]
    private float minimumGazeDuration = 3.0f;
    
    // How often will we check if any gaze targets are interesting
    [SerializeField]
    private float newTargetCheckFrequency = 0.2f;

    // Used for periodical gazing change time checks
    private float timeSinceNewTargetIsChecked = Mathf.Infinity;

    // Current gazing duration
    private float timeSinceGazeStarted = Mathf.Infinity;

    /// <summary>
    /// Defaults add to 1.0; each weight multiplies one term of the intrinsic score in
    /// ScoreGazeTargets.
    /// </summary>
    [Header("Weights for saliency criteria (sum=1)")]

    [Header("- Closer targets are more interesting")]
    [Range(0, 1)]
    [SerializeField]
    private float proximityWeight = 0.25f;

    [Header("- Moving targets are more interesting")]
    [Range(0, 1)]
    [SerializeField]
    private float velocityWeight = 0.15f;

    [Header("- Targets looking at me are more interesting")]
    [Range(0, 1)]
    [SerializeField]
    private float orientationWeight = 0.3f;

    [Header("- More attractive targets are more interesting")]
    [Range(0, 1)]
    [SerializeField]
    private float attractivenessWeight = 0.3f;

    [SerializeField]
    private Transform rootTransform;

    [SerializeField]
    private GazeTarget selfGazeTarget;

    [SerializeField]
    private HeadMovement headController;

    private float _HalfFieldOfView;

    private float orientationMultiplierForHumans;

    private float orientationMultiplierForProps;

    private float minimumGazeDurationWithMultiplier;

    /// <summary>
    /// Candidates for the current check; each needs an entry in gazeTargetsScoreMultipliers before
    /// ScoreGazeTargets indexes it, which UpdateScoreMultipliersList provides.
    /// </summary>
    private List<GazeTarget> gazeTargets = new List<GazeTarget>();
    /// <summary>
    /// The dictionary and the list hold the same multiplier objects, one for lookup and one for
    /// ordered iteration; entries are never removed.
    /// </summary>
    private Dictionary<GazeTarget, GazeTargetScoreMultiplier> gazeTargetsScoreMultipliers = new Dictionary<GazeTarget, GazeTargetScoreMultiplier>();
    private List<GazeTargetScoreMultiplier> scoreMultipliersList = new List<GazeTargetScoreMultiplier>();

    private GazeTarget currentlyActiveGazeTarget;
    private Animator studentAnimator;

    public float halfFieldOfView
    {
        get
        {
            return _HalfFieldOfView;
        }
    }

    public GazeTarget attachedGazeTarget
    {
        get
        {
            return selfGazeTarget;
        }
    }

    public Vector3 position
    {
        get
        {
            return rootTransform.position;
        }
    }

    public Vector3 forwardDirection
    {
        get
        {
            return rootTransform.forward;
        }
    }

    public GazeTarget currentGazeTarget
    {
        get
        {
            return currentlyActiveGazeTarget;
        }
    }

    // Only look around if the student is idle
    private bool canLookAround
    {
        get
        {
            // The Animator's Animation integer is cast to StudentAnim, and only None, Idle and
            // HaveQuestion allow gazing.
            StudentAnim anim = (StudentAnim)studentAnimator.GetInteger("Animation");

            if (anim == StudentAnim.None || anim == StudentAnim.Idle || anim == StudentAnim.HaveQuestion)
                return true;

            return false;
        }
    }

    private void Awake()
    {
        _HalfFieldOfView = fieldOfView * 0.5f;

        // With the default 200-degree view the half is 100, so humans use 1/18000 and props 1/100,
        // mapping a target straight ahead to 1 before the square root.
        orientationMultiplierForHumans = 1.0f / (halfFieldOfView * 180.0f);
        orientationMultiplierForProps = 1.0f / halfFieldOfView;

        minimumGazeDuration += Random.Range(-1.0f, 1.0f);
        minimumGazeDurationWithMultiplier = minimumGazeDuration;

        // Shyness 0.3 lands somewhere in [0.15, 0.45], and head speed is picked per student in
        // [0.035, 0.055].
        shyness += Random.Range(-0.15f, 0.15f);

        headController.SetHeadMovementSpeed01(Random.Range(0.035f, 0.055f));

        studentAnimator = GetComponent<Animator>();
    }

    private void Start()
    {
        // Registers here and unregisters in OnDestroy; the animation subscription is made only
        // when a StudentAnimController is present.
        GazeManager.AddGazeBehaviour(this);

        // Keep track of animation changes for idle checks
        StudentAnimController studentAnimController = GetComponent<StudentAnimController>();
        if (studentAnimController != null)
            studentAnimController.onAnimationChanged += OnStudentAnimationChanged;
    }

    private void OnDestroy()
    {
        GazeManager.RemoveGazeBehaviour(this);
    }

    private void Update()
    {
        // Can not change gaze target until we look at the current gaze target for the minimum duration
        if (timeSinceGazeStarted >= minimumGazeDurationWithMultiplier)
        {
            // Only change check for a new target periodically
            if (timeSinceNewTargetIsChecked >= newTargetCheckFrequency)
            {
                // The check timer resets even when animation blocks looking around, so the next
                // attempt waits another newTargetCheckFrequency.
                if (canLookAround)
                {
                    GazeManager.FindGazeTargetsFor(this, selfGazeTarget, gazeTargets);

                    UpdateScoreMultipliersList();

                    float score;
                    GazeTarget newTarget = ScoreGazeTargets(out score);

                    // Below shyness the gaze is cleared: a best score of 0.25 with shyness 0.3
                    // makes the student look at nothing.
                    if (newTarget == null || score < shyness)
                    {
                        if (currentlyActiveGazeTarget != null)
                            OnGazeTargetChanged(null);
                    }
                    else
                    {
                        if (newTarget != currentlyActiveGazeTarget)
                            OnGazeTargetChanged(newTarget);
                    }
                }

                timeSinceNewTargetIsChecked = 0.0f;
            }
            // New target check is not yet close, keep time
            else
            {
                timeSinceNewTargetIsChecked += KarmaTime.DeltaTime;
            }

            // Past the minimum duration the watched target loses 0.12 per second times its
            // interestLoseMultiplier; with a multiplier of 1, five seconds take it from 1.0 to
            // 0.4, scaling its final score by 0.4.
            if (currentlyActiveGazeTarget != null && gazeTargetsScoreMultipliers.ContainsKey(currentlyActiveGazeTarget))
                gazeTargetsScoreMultipliers[currentlyActiveGazeTarget].scoreMultiplier -= 0.12f * currentlyActiveGazeTarget.interestLoseMultiplier * Time.deltaTime;
        }
        // Increase minimum gaze duration that has passed
        else
        {
            timeSinceGazeStarted += KarmaTime.DeltaTime;

            // During the minimum duration interest decays a quarter as fast.
            if (currentlyActiveGazeTarget != null && gazeTargetsScoreMultipliers.ContainsKey(currentlyActiveGazeTarget))
                gazeTargetsScoreMultipliers[currentlyActiveGazeTarget].scoreMultiplier -= 0.03f * currentlyActiveGazeTarget.interestLoseMultiplier * Time.deltaTime;
        }

        // Every target except the current one recovers 0.01 per second, capped at 1.
        UpdateScoreMultipliers(KarmaTime.DeltaTime);
    }

    // Enable / disable gazing depending on if current animation works buttery with it
    public void OnStudentAnimationChanged(StudentAnim anim)
    {
        // Don't mind if not gazing
        if (currentlyActiveGazeTarget == null)
            return;

        // A weight of 0 during a non-idle animation suspends head look-at while keeping the
        // target.
        headController.SetLookAtWeight(canLookAround ? 1.0f : 0.0f);
    }

    // Set given target as current look at, force look for a time
    public void ForceChangeGazeTarget(GazeTarget target)
    {
        OnGazeTargetChanged(target);

        // Force set its multiplier
        if (target != null && gazeTargetsScoreMultipliers.ContainsKey(target))
            gazeTargetsScoreMultipliers[target].scoreMultiplier = 1;
	}
    
    public void ForceUpdateGazeTarget()
    {
        // Lets the next due check replace the target without waiting out the minimum;
        // OnGazeTargetChanged restores the normal minimum.
        minimumGazeDurationWithMultiplier = 0;
    }

    // Assign new gaze target
    private void OnGazeTargetChanged(GazeTarget newTarget)
    {
        if (newTarget == null)
        {
            headController.SetLookAtWeight(0.0f);
            currentlyActiveGazeTarget = null;
            // Looking away also restarts the timer, so the student looks at nothing for at least
            // minimumGazeDuration before choosing again.
            timeSinceGazeStarted = 0.0f;

            minimumGazeDurationWithMultiplier = minimumGazeDuration;
        }
        else
        {
            headController.SetLookAtWeight(canLookAround ? 1.0f : 0.0f);
            headController.SetTarget(newTarget.transform, newTarget.targetImportance);

            currentlyActiveGazeTarget = newTarget;
            timeSinceGazeStarted = 0.0f;

            // A 3-second minimum with gazeTimeMultiplier 2 holds this target for at least 6
            // seconds.
            minimumGazeDurationWithMultiplier = minimumGazeDuration * newTarget.gazeTimeMultiplier;
        }
    }
  
    // Calculate and sum scores for every gaze target.
    private GazeTarget ScoreGazeTargets(out float score)
    {
        // Potential gazing target and its score
        GazeTarget gazeCandidate = null;
        // Starting at negative infinity means an empty candidate list returns null, which Update
        // treats as no target.
        float gazeCandidateScore = Mathf.NegativeInfinity;

        // Iterate over targets and rank them
        for (int i = 0; i < gazeTargets.Count; ++i)
        {
            GazeTarget gazeTarget = gazeTargets[i];

            // Score multiplier
            float scoreMultiplier = gazeTargetsScoreMultipliers[gazeTarget].scoreMultiplier;

            // Direction to gaze target
            Vector3 directionToTarget = gazeTarget.position - position;
            Vector3 forwardDirection = gazeTarget.forwardDirection;

            // Calculate proximity score
            float proximity = (20 - directionToTarget.magnitude) * 0.05f;
            
            // Calculate velocity score
            float velocity = gazeTarget.isMoving ? 1 : 0;

            // Calculate orientation score
            float orientation;
            // Humans score high when ahead of me and facing me: 0 degrees off my forward with
            // their forward 180 degrees from mine gives sqrt(100*180/18000) = 1 at the default
            // view. Props use only the angle off my forward, so 64 degrees gives sqrt(36/100) =
            // 0.6.
            if (gazeTarget.isHuman)
                orientation = Mathf.Sqrt(Mathf.Max(0, (_HalfFieldOfView - Vector3.Angle(this.forwardDirection, directionToTarget)) * Vector3.Angle(this.forwardDirection, forwardDirection) * orientationMultiplierForHumans));
            else
                orientation = Mathf.Sqrt(Mathf.Max(0, (_HalfFieldOfView - Vector3.Angle(this.forwardDirection, directionToTarget)) * orientationMultiplierForProps));

            // Calculate attractiveness
            // Or, how does the target looks?
            float attractiveness = gazeTarget.attractiveness;


            // Finalize
            float intrinsicScore = proximityWeight * proximity +
                                velocityWeight * velocity +
                                orientationWeight * orientation +
                                attractivenessWeight * attractiveness;

            // A target whose interest has decayed to 0.5 needs twice the intrinsic score to win.
            float finalScore =  scoreMultiplier * intrinsicScore;

            // Keep track of best scoring target
            if (finalScore > gazeCandidateScore)
            {
                gazeCandidate = gazeTarget;
                gazeCandidateScore = finalScore;
            }
        }

        score = gazeCandidateScore;

        return gazeCandidate;
    }

    private void UpdateScoreMultipliersList()
    {
        for (int i = 0; i < gazeTargets.Count; ++i)
        {
            GazeTarget gazeTarget = gazeTargets[i];

            GazeTargetScoreMultiplier multiplier;
            // New targets start at full interest; entries stay for targets that later leave the
            // candidate list.
            if (!gazeTargetsScoreMultipliers.TryGetValue(gazeTarget, out multiplier))
            {
                multiplier = new GazeTargetScoreMultiplier(gazeTarget);
                gazeTargetsScoreMultipliers.Add(gazeTarget, multiplier);
                scoreMultipliersList.Add(multiplier);
            }
        }
    }

    private void UpdateScoreMultipliers(float deltaTime)
    {
        for (int i = 0; i < scoreMultipliersList.Count; ++i)
        {
            GazeTargetScoreMultiplier multiplier = scoreMultipliersList[i];

            if (currentlyActiveGazeTarget != multiplier.target)
            {
                multiplier.scoreMultiplier += 0.01f * deltaTime;
                if (multiplier.scoreMultiplier > 1)
                    multiplier.scoreMultiplier = 1;
            }
        }
    }

    [System.Serializable]
    private class GazeTargetScoreMultiplier
    {
        public GazeTarget target;
        public float scoreMultiplier;

        public GazeTargetScoreMultiplier(GazeTarget target)
        {
            this.target = target;
            scoreMultiplier = 1;
        }
    }
}
