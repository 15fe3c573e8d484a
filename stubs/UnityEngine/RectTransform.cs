// Stand-in for the Unity engine (UnityEngine.RectTransform): anchors, pivot and size of a UI element as stored values; rect computed from them.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Setting this does not move the Transform, so TransformPoint and GetWorldCorners ignore
        /// it, whereas in Unity it sets localPosition.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        internal void CopyRect(RectTransform from)
        {
            anchorMin = from.anchorMin;
            anchorMax = from.anchorMax;
            anchoredPosition = from.anchoredPosition;
            sizeDelta = from.sizeDelta;
            pivot = from.pivot;
        }

        Vector2 ParentSize
        {
            get
            {
                RectTransform p = parent as RectTransform;
                return p == null ? Vector2.zero : p.rect.size;
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentSize);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 s = sizeDelta;
            int i = (int)axis;
            s[i] = size - ParentSize[i] * (anchorMax[i] - anchorMin[i]);
            sizeDelta = s;
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }
    }
}
