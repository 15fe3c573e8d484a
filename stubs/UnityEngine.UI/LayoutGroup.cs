// Stand-in for Unity's UI (UnityEngine.UI.LayoutGroup, HorizontalOrVerticalLayoutGroup, Horizontal/Vertical/GridLayoutGroup): hold their layout settings; place nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();

        protected RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // Unity gathers the children's sizes here; no size is read from them in this stand-in.
        public virtual void CalculateLayoutInputHorizontal()
        {
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);

        public Vector2 spacing { get; set; } = Vector2.zero;

        public int constraintCount { get; set; } = 2;
    }
}
