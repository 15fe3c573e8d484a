using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.UI.ScenarioSetup
{
    /// <summary>
    /// Lets an item of the lesson setup be dragged onto a drop target (the lesson plan), which
    /// reads it from ItemBeingDragged. An item that no target took goes back where it was.
    /// </summary>
    public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// The item being dragged, null when none is.
        /// </summary>
        public static GameObject ItemBeingDragged;

        private Vector3 _startPosition;
        private Transform _startParent;

        public void OnBeginDrag(PointerEventData eventData)
        {
            ItemBeingDragged = gameObject;
            _startPosition = transform.position;
            _startParent = transform.parent;
            // The item lets raycasts through so the target under the pointer receives OnDrop.
            SetRaycastTarget(false);
        }

        public void OnDrag(PointerEventData eventData)
        {
            transform.position = eventData.position;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            ItemBeingDragged = null;
            SetRaycastTarget(true);
            if (transform.parent == _startParent)
            {
                transform.position = _startPosition;
            }
        }

        private void SetRaycastTarget(bool value)
        {
            foreach (var graphic in GetComponentsInChildren<Graphic>())
            {
                graphic.raycastTarget = value;
            }
        }
    }
}
