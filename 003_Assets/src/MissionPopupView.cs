/*
 * Shows a pooled mission popup that grows from nothing with a bouncing scale, waits, slides
 * sideways to a target transform, moves under that target and then pulses its outline without end.
 * ShowElement and Animate both start this chain through ScaleUp, and each tween's completion
 * callback starts the next step. SetTarget has to be called before the slide begins. The action
 * button is hidden on show and loses its listeners on close, so a reused instance starts clean.
 */
using Assets.Scripts.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MissionPopupView : PoolableUIElement<MissionPopupView>
{
    [SerializeField]
    private Text _popupText;
    [SerializeField]
    private Text _popupTitle;
    [SerializeField]
    private Button _actionButton;
    [SerializeField]
    private Text _buttonLabel;
    /// <summary>
    /// Disabled in Awake and enabled only once the popup has reached its target.
    /// </summary>
    private Outline _outline;
    private Transform _targetParent;
    /// <summary>
    /// Looping pulse that Outline starts and OnDisable kills.
    /// </summary>
    private Sequence _mySequence;

    public string Title
    {
        get
        {
            return _popupTitle.text;
        }
        set
        {
            _popupTitle.text = value;
        }
    }

    public string Text
    {
        get
        {
            return _popupText.text;
        }
        set
        {
            _popupText.text = value;
        }
    }

    public void SetTarget(Transform game)
    {
        _targetParent = game;
    }

    private void Awake()
    {
        IsWindow = false;

        Type = Assets.Scripts.Managers.PanelTypes.MissionPopup;

        _outline = GetComponent<Outline>();
        _outline.enabled = false;
    }

    public override void ShowElement()
    {
        base.ShowElement();
        ScaleUp();
        // Hidden on every show, so a button from an earlier use of this pooled popup stays hidden
        // unless ShowActionButton is called again.
        _actionButton.gameObject.SetActive(false);
    }

    public override void CloseElement()
    {
        // AddListener adds handlers on top of existing ones, so clearing them here stops a reused
        // popup from firing old callbacks.
        _actionButton.onClick.RemoveAllListeners();
        base.CloseElement();
    }

    public void ShowActionButton(string buttonLabel, UnityEngine.Events.UnityAction onClick)
    {
        _actionButton.gameObject.SetActive(true);
        _actionButton.onClick.AddListener(onClick);
        _buttonLabel.text = buttonLabel;
    }

    public void HideActionButton()
    {
        _actionButton.gameObject.SetActive(false);
    }

    public override void Animate()
    {
        ScaleUp();
    }

    private void ScaleUp()
    {
        // Starting at zero makes the 1.5-second tween to scale 1 grow the popup out of nothing.
        transform.localScale = Vector3.zero;

        transform.DOScale(1f, 1.5f)
            .SetEase(Ease.OutBounce)
            .OnComplete(() => Pan());
    }

    private void Pan()
    {
        var myRectTransform = GetComponent<RectTransform>();
        if (myRectTransform)
        {
            // Only the world x coordinate changes: after a 2-second pause the popup reaches the
            // target's x in 0.5 seconds.
            myRectTransform.transform.DOMoveX(_targetParent.transform.position.x, 0.5f)
                   .SetEase(Ease.Linear)
                   .SetDelay(2f)
                   .OnComplete(() =>
                   {
                       // Reparenting keeps the current world position, so the popup stays where
                       // the slide left it.
                       transform.SetParent(_targetParent);
                       Outline();
                   });
        }
    }

    void OnDisable()
    {
        _mySequence.Kill(true);
    }

    private void Outline()
    {
        _outline.enabled = true;
        if (_outline)
        {
            _mySequence = DOTween.Sequence();

            _mySequence.AppendCallback(() =>
            {
                var outlineVector = new Vector2();

                for (var i = 0; i < 2; ++i)
                {
                    // Both components get the same value, 3·sin(3·time)+1, which swings between -2
                    // and 4; at time 0 it is 1.
                    outlineVector[i] = 3f * Mathf.Sin(Time.time * 3f) + 1.0f;
                }

                _outline.effectDistance = outlineVector;
            });

            // A loop count of -1 repeats forever, so the callback keeps running and the distance
            // follows Time.time until the sequence is killed.
            _mySequence.SetLoops(-1);
        }
    }
}
