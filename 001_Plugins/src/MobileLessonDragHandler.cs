/*
 * While a lesson is dragged, this shows the flow view's drop helpers, trash area and tint, hides
 * the time cursor and closes any open lesson plan message. When the drag ends it hides them again
 * and restores the order of the event palette.
 */
using Assets.Scripts.UI.MobileUI;
using Scripts.Utils;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine.EventSystems;

public class MobileLessonDragHandler : MobileDragHandler
{
    private MobileLessonFlowView _lessonFlowView;
    private MobileTimeHandler _mobileTimeHandler;

    /// <summary>
    /// Both references are cached once in Start, so the flow view and time handler must already be
    /// in the scene at that point.
    /// </summary>
    private void Start()
    {
        _lessonFlowView = FindObjectOfType<MobileLessonFlowView>();
        _mobileTimeHandler = FindObjectOfType<MobileTimeHandler>();
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        SetInteractables(true);
        _mobileTimeHandler.SetCursorState(false);
        Singleton<MobileLessonPlanMessageBox>.Instance.Close();
        LessonPlanPanel.PlayButtonClick(true);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        SetInteractables(false);

        var eventView = FindObjectOfType<MobileEventView>();
        if (eventView != null)
        {
            eventView.UpdateLayout();
        }
    }

    /// <summary>
    /// Hides the drag helpers if the handler is destroyed during a drag, so they do not stay on
    /// screen.
    /// </summary>
    public void OnDestroy()
    {
        SetInteractables(false);
    }

    private void SetInteractables(bool state)
    {
        if (_lessonFlowView != null)
        {
            _lessonFlowView.SetDropHelpers(state);
            _lessonFlowView.TrashHandler.gameObject.SetActive(state);
            _lessonFlowView.DragTint.gameObject.SetActive(state);
        }
    }
}
