/*
 * Keeps the currently selected lesson-flow element in a static field that the cursor drag handler
 * and the tutorial read, and shows the time cursor at that element's duration end. A press on
 * anything without a MobileLessonFlowElement clears the selection and hides the cursor.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// ReSharper disable once CheckNamespace
public class MobileTimeHandler : MonoBehaviour, IPointerDownHandler
{
	public GameObject TimeCursor;
	public static MobileLessonFlowElement SelectedElement;

	private void OnEnable()
	{
		TimeCursor.SetActive(false);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		RaycastResult hittedEvent = eventData.pointerCurrentRaycast;
		var hittedGameObject = hittedEvent.gameObject;
		// Presses on the cursor itself are skipped; otherwise grabbing it would find no flow
		// element and clear the selection.
		if ((bool)hittedGameObject.transform.parent.GetComponent<MobileTimeCursorHandler>()) return;
		MobileLessonFlowElement element = hittedGameObject.GetComponent<MobileLessonFlowElement>();
		SelectElement(element);
	}

	public void SelectElement(MobileLessonFlowElement element)
	{
		TimeCursor.SetActive(element != null);
		SelectedElement = element != null ? element : null;
		if (element != null)
		{
			SetCursorPosition();
		}
		// Runs on every selection change, deselection included.
		LessonPlanPanel.PlayButtonClick(true);
	}

	private void SetCursorPosition()
	{
		var rect = SelectedElement.GetComponent<RectTransform>();
		var lessonView = FindObjectOfType<MobileLessonFlowView>();
		if (lessonView != null)
		{
			// Same position formula as MobileTimeCursorHandler; y and z come from this handler's
			// own transform.
			TimeCursor.transform.position = new Vector3(SelectedElement.Lesson.BaseAction.Duration * lessonView.UnitLength * ((MobileLessonFlowView.ScaleFactor - 1) / 2f + 1) + rect.transform.position.x + rect.rect.x,
				transform.position.y,
				transform.position.z);
		}
	}

	public void SetCursorState(bool state)
	{
		TimeCursor.SetActive(state);
	}
}
