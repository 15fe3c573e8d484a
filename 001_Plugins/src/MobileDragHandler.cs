/*
 * Lets a UI element be dragged. On begin, it records its position and parent, reparents to the
 * enclosing canvas and follows the pointer. It also turns off raycasts on its graphics so targets
 * underneath receive the pointer. The static DragedGameObject exposes the dragged object while the
 * drag lasts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class MobileDragHandler : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler
{
    private Vector3 _dragStartPos;
    public static GameObject DragedGameObject;
    private Transform _startParent;

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        _dragStartPos = transform.position;
        DragedGameObject = this.gameObject;
        _startParent = transform.parent;
        gameObject.transform.SetParent(gameObject.GetComponentInParent<Canvas>().transform);
        foreach (var item in transform.GetComponentsInChildren<Graphic>())
        {
            item.raycastTarget = false;
        }
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (this.transform.parent == _startParent)
        {
            transform.position = _dragStartPos;
        }
        // Only the root graphic gets raycasts back. Child graphics switched off at begin stay off.
        Graphic g = transform.GetComponent<Graphic>();
        if (g != null)
        {
            g.raycastTarget = true;
        }
        if (DragedGameObject != null)
        {
            // If nothing placed the object under a MobileDropHandler, it goes back to its original
            // parent.
            if (DragedGameObject.GetComponentInParent<MobileDropHandler>() == null)
            {
                transform.SetParent(_startParent);
            }
        }
        DragedGameObject = null;
    }
}
