/*
 * Drop target with an empty, overridable OnDrop. The drag handler looks for it among parents.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class MobileDropHandler : MonoBehaviour, IDropHandler
{

    public virtual void OnDrop(PointerEventData eventData)
    {  
    }
}
