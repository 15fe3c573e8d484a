/*
 * Sends sitting, speed and animation choices to the Animator's "Sit", "Speed" and "Animation"
 * parameters and raises onAnimationChanged when the animation changes. Repeated values are
 * skipped, so the Animator and listeners see only changes. On spectators, Update reads "Animation"
 * back from the Animator and raises the event when it differs. The delayed setters wait a number
 * of frames or seconds before calling SetStudentAnimation.
 */
using System.Collections;
using Assets.Scripts;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class StudentAnimController : MonoBehaviour
{
    private StudentAnim _currentAnim;

    private Animator _animator;

    /// <summary>
    /// Starts true without writing "Sit", so the Animator gets the value only after the first real
    /// change.
    /// </summary>
    private bool _isSitting = true;

    public Animator Animator
    {
        get { return _animator ?? (_animator = GetComponent<Animator>()); }
    }

    public bool IsSitting
    {
        get { return _isSitting;  }
        set
        {
            if (value == _isSitting)
            {
                return;
            }
            _isSitting = value;
            Animator.SetBool("Sit", _isSitting);
        }
    }

    public delegate void OnStudentAnimationChanged(StudentAnim anim);
    public event OnStudentAnimationChanged onAnimationChanged;

    public void SetSpeed(float value)
    {
        Animator.SetFloat("Speed",
            value);
    }

    public void SetStudentAnimation(StudentAnim anim)
    {
        if (_currentAnim == anim)
        {
            return;
        }
        _currentAnim = anim;
        Animator.SetInteger("Animation", (int)_currentAnim);
        if (onAnimationChanged != null)
        {
            onAnimationChanged(anim);
        }
    }

    private void Update()
    {
        if (KarmaNetwork.IsSpectator)
        {
            // Spectators take the animation from the Animator parameter rather than from
            // SetStudentAnimation, so the event still fires for them.
            var animation = (StudentAnim)Animator.GetInteger("Animation");
            if (_currentAnim != animation)
            {
                _currentAnim = animation;
                if (onAnimationChanged != null)
                {
                    onAnimationChanged(animation);
                }
            }
        }
    }

    public void SetStudentAnimationWithDelayFrames(StudentAnim anim, int delay)
    {
        StartCoroutine(SetStudentAnimationWithDelayFramesCoroutine(anim, delay));
    }

    public void SetStudentAnimationWithDelaySeconds(StudentAnim anim, float delay)
    {
        StartCoroutine(SetStudentAnimationWithDelaySecondsCoroutine(anim, delay));
    }

    IEnumerator SetStudentAnimationWithDelayFramesCoroutine(StudentAnim anim, int delay)
    {
        // A delay of 0 never yields, so the animation is set at once inside StartCoroutine.
        for (int i = 0; i < delay; i++)
        {
            yield return null;
        }
        SetStudentAnimation(anim);
    }
    IEnumerator SetStudentAnimationWithDelaySecondsCoroutine(StudentAnim anim, float delay)
    {
        yield return new WaitForSeconds(delay);
        SetStudentAnimation(anim);
    }

    private void Awake()
    {

    }
}
