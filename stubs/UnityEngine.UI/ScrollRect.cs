// Stand-in for Unity's UI (UnityEngine.UI.ScrollRect): holds its content, viewport, scrollbar and scroll position; scrolls nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }

        public RectTransform viewport { get; set; }

        public Scrollbar verticalScrollbar { get; set; }

        public float verticalNormalizedPosition { get; set; }
    }
}
