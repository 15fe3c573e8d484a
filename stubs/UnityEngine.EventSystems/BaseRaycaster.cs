// Stand-in for Unity's UI (UnityEngine.EventSystems.BaseRaycaster): the base of raycasters; nothing is ever hit here.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
