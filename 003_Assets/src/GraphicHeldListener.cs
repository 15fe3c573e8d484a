using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Tells whether the pointer is holding this graphic down (e.g. a slider being dragged).
/// </summary>
public class GraphicHeldListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool IsBeingHeld { get; private set; }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsBeingHeld = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsBeingHeld = false;
    }
}
