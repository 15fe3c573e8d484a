// Stand-in for Unity's UI (UnityEngine.UI.Shadow, Outline): hold their effect distance; draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Shadow : UIBehaviour
    {
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
    }

    public class Outline : Shadow
    {
    }
}
