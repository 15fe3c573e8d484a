/*
 * Timeline icon that shows a delete button after a long press. Pointer-down and pointer-up entries
 * on its own EventTrigger and on BubbleTrigger set a held flag, and leaving the icon clears it.
 * Update turns that flag and the button's visibility into two timers that decide whether the
 * button shows. Clicking the button removes this icon's FlowEntry through FlowManager.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MobileTimelineIconView : TimelineIconView, IPointerExitHandler
{
    bool _isPointerDown;

    float _timer;

    float _fadeOutTimer;

    const float PopUpDuration = 1f;

    public Button DeleteButton;

    void SetTriggers()
    {
        var trigger = GetComponent<EventTrigger>();
        var entryPointerDown = new EventTrigger.Entry();
        entryPointerDown.eventID = EventTriggerType.PointerDown;
        entryPointerDown.callback.AddListener(delegate
        {
            _isPointerDown = true;
        });
        trigger.triggers.Add(entryPointerDown);
        BubbleTrigger.triggers.Add(entryPointerDown);
        var entryPointerUp = new EventTrigger.Entry();
        entryPointerUp.eventID = EventTriggerType.PointerUp;
        entryPointerUp.callback.AddListener(delegate
        {
            _isPointerDown = false;
        });
        trigger.triggers.Add(entryPointerUp);
        BubbleTrigger.triggers.Add(entryPointerUp);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _isPointerDown = false;
    }

    protected override void Awake()
    {
        base.Awake();
        DeleteButton.onClick.AddListener(DeleteEntry);
        SetTriggers();
    }

    protected override void Update()
    {
        base.Update();
        // The hold timer resets on any frame without a press. The button stays up while the press
        // lasts past PopUpDuration, or for under 5 s once visible. Example: held 1.2 s and then
        // released, it hides about 5 s after it appeared.
        _timer = _isPointerDown ? _timer + Time.deltaTime : 0;
        _fadeOutTimer = DeleteButton.gameObject.activeInHierarchy ? _fadeOutTimer + Time.deltaTime : 0;

        ShowDeleteButton(_timer > PopUpDuration || (DeleteButton.gameObject.activeInHierarchy && _fadeOutTimer < 5));
    }

    void ShowDeleteButton(bool state)
    {
        DeleteButton.gameObject.SetActive(state);
    }

    void DeleteEntry()
    {
        FlowManager.RemoveLecture(FlowEntry);
    }

    /// <summary>
    /// These overrides are empty, so no pointer-enter or pointer-exit tooltip handling runs on this
    /// view.
    /// </summary>
    protected override void SetPointerEnter(RectTransform tooltip)
    {

    }

    protected override void SetPointerExit(RectTransform tooltip)
    {

    }
}
