/*
 * Steps through a list of actions, one per Play call, wrapping back to the first after the last,
 * and pans a RectTransform horizontally with a DOTween tween.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class UIAnimationHelper
{
    public enum AnimationTransition
    {
        Linear,
    }

    private int _currentAnimIndex;

    private RectTransform _rectTransfrom;

    private Vector2 _initalAnchoredPosition;

    private Tweener _tween;

    public List<Action> Actions;

    private UIAnimationHelper(RectTransform transfrom) : this()
    {
        _rectTransfrom = transfrom;
        _initalAnchoredPosition = _rectTransfrom.anchoredPosition;
    }

    private UIAnimationHelper()
    {
        Actions = new List<Action>(2);
    }

    public void Play(AnimationTransition transition = UIAnimationHelper.AnimationTransition.Linear)
    {
        // Actions needs at least one entry; with two entries, calls alternate between them.
        var anim = Actions[_currentAnimIndex];
        if (anim != null) anim();
        if (Actions.Last() != anim)
        {
            _currentAnimIndex++;
        }
        else
        {
            Reset();
        }
    }

    public void Reset()
    {
        _currentAnimIndex = 0;
    }

    public static UIAnimationHelper Init()
    {
        return new UIAnimationHelper();
    }

    public static UIAnimationHelper Init(RectTransform transfrom)
    {
        return new UIAnimationHelper(transfrom);
    }

    public void Pan(Panning to, float offset = 0)
    {
        if (_tween != null)
        {
            // Killing with completion jumps the running pan to its end before the new one starts.
            _tween.Kill(true);
        }

        var rt = _rectTransfrom;
        // The target is the absolute start x plus (width + offset) times the enum value: a start
        // of -100, a width of 400, an offset of 0 and a value of 1 give 500.
        var finalPosition = Math.Abs(_initalAnchoredPosition.x) + ((rt.rect.width + offset) * (int) to);

        if (rt)
        {
            _tween = rt.DOAnchorPosX(finalPosition, 0.5f).SetUpdate(true).SetDelay(0)
                .SetEase(Ease.OutBounce).OnComplete(() => { });
        }
    }
}
