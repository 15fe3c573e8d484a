/*
 * Forwards every drop on this object to the handler set by Init, which must be called before the
 * first drop.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MobileDropHelper : UnityEngine.MonoBehaviour, IDropHandler{
    public MobileLessonDropHandler RelatedHandler;
    
	public void Init(MobileLessonDropHandler relatedHandler)
    {
        RelatedHandler = relatedHandler;
    }
    public void OnDrop(PointerEventData eventData)
    {
        RelatedHandler.OnDrop(eventData);
    }
}
