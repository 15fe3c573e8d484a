// Stand-in for Unity's UI (UnityEngine.UI.GraphicRaycaster): a raycaster component; nothing is ever hit here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
