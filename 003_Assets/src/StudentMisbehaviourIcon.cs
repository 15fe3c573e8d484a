/*
 * Shows a misbehaviour icon sprite and plays its outcome through an Animator integer named State:
 * 0 for shown or idle, 1 for success, 2 for failed, 3 for timeout and 4 for ignored.
 */
using System.Collections;
using UnityEngine;

public class StudentMisbehaviourIcon : MonoBehaviour
{
    private Animator anim;

    [SerializeField]
    private SpriteRenderer iconHolder;

    private int stateID;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        stateID = Animator.StringToHash("State");
    }

    public void Show(Sprite icon)
    {
        // Each entry point cancels any pending Hide first, so a timer from an earlier outcome
        // cannot hide a newly shown icon.
        CancelInvoke();
        iconHolder.sprite = icon;
        gameObject.SetActive(true);
        anim.SetInteger(stateID, 0);
    }

    public void OnDealSuccessful()
    {
        CancelInvoke();
        // Success and failure deactivate the icon after two seconds, a timeout after 0.2 seconds.
        Invoke("Hide", 2.0f);
        anim.SetInteger(stateID, 1);
    }

    public void OnDealFailed()
    {
        CancelInvoke();
        Invoke("Hide", 2.0f);
        anim.SetInteger(stateID, 2);
    }

    /// <summary>
    /// The caller must run this as a coroutine. It waits for the ignored animation to finish and
    /// then returns the icon to idle.
    /// </summary>
    public IEnumerator OnDealIgnored()
    {
        CancelInvoke();
        anim.SetInteger(stateID, 4);

        // Skips one frame, so the Animator can enter the new state before its progress is checked.
        yield return null;
        while (!(anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !anim.IsInTransition(0)))
        {
            yield return null;
        }
        anim.SetInteger(stateID, 0);
    }

    public void OnIdle()
    {
        CancelInvoke();
        anim.SetInteger(stateID, 0);
    }

    public void OnTimeout()
    {
        CancelInvoke();
        Invoke("Hide", 0.2f);
        anim.SetInteger(stateID, 3);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
