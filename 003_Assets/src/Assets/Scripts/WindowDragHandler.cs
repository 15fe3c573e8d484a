/*
 * Lets the player drag a serialized window RectTransform with one pointer at a time. OnBeginDrag
 * claims that pointer's id and refuses any other pointer by clearing pointerDrag. OnDrag moves the
 * window, and OnEndDrag frees the id.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts
{
	public class WindowDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private const int NON_EXISTING_TOUCH = -98456;
		
		[SerializeField] private RectTransform window;

		private Vector2 initialTouchPos;

		private int pointerId = NON_EXISTING_TOUCH;

		private Canvas m_canvas;

		private Canvas Canvas
		{
			get
			{
				if (m_canvas == null)
				{
					m_canvas = GetComponentInParent<Canvas>();
				}
				return m_canvas;
			}
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (pointerId != NON_EXISTING_TOUCH)
			{
				eventData.pointerDrag = null;
				return;
			}

			pointerId = eventData.pointerId;

			RectTransformUtility.ScreenPointToLocalPointInRectangle(window, eventData.position, Canvas.worldCamera,
				out initialTouchPos);
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (eventData.pointerId != pointerId)
			{
				return;
			}

			Vector2 currentTouchPos;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(window, eventData.position, Canvas.worldCamera,
				out currentTouchPos);
			// The start point stays fixed in the window's local space, so each offset is what the
			// pointer moved since the window was last shifted. This keeps the grabbed spot under
			// the pointer.
			window.anchoredPosition += currentTouchPos - initialTouchPos;
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (eventData.pointerId != pointerId)
			{
				return;
			}

			pointerId = NON_EXISTING_TOUCH;
		}
	}
}
