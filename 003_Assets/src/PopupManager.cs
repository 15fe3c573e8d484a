/*
 * Keeps one instance of a sliding popup. On request, it slides its own RectTransform out to x =
 * -250 and back to 0, using DOTween tweens timed by a MEC coroutine.
 */
using Assets.Scripts;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MovementEffects;
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour
{
    #region Fields
    private static PopupManager _instance;
    public static PopupManager Instance { get { return _instance; } }


    private RectTransform wrongPopupObject;


    public Text wrongPopupText;
    #endregion
    #region Awake & Start

    // Use this for initialization
    private void Awake()
    {
        // A second copy destroys its whole GameObject, so Instance keeps pointing at the first
        // one.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this;

            // The cast requires this object to have a RectTransform, as UI objects do.
            wrongPopupObject = (RectTransform)transform;

        }
    }
    #endregion

    public void ShowWrongImagePopup()
    {
        Timing.RunCoroutine(_PopupAnimation());

    }

    private IEnumerator<float> _PopupAnimation()
    {
        // The wait starts together with the first tween, so the popup slides out over 0 to 2 s,
        // holds at -250 from 2 to 4 s, and returns to 0 from 4 to 6 s.
        wrongPopupObject.DOAnchorPosX(-250, 2f);
        yield return Timing.WaitForSeconds(4f);
        wrongPopupObject.DOAnchorPosX(0, 2f);

    }
}
