// Stand-in for the Unity engine (UnityEngine.Rect, UnityEngine.Bounds, UnityEngine.RectOffset): rectangles and boxes.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        float w;
        float h;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            w = width;
            h = height;
        }

        public float width { get { return w; } set { w = value; } }
        public float height { get { return h; } set { h = value; } }
        /// <summary>
        /// These sort the two edges, so a negative width or height still gives min below max, and
        /// Contains and Overlaps follow this, whereas Unity's xMin is x and xMax is x + width.
        /// </summary>
        public float xMin { get { return Math.Min(x, x + w); } }
        public float xMax { get { return Math.Max(x, x + w); } }
        public float yMin { get { return Math.Min(y, y + h); } }
        public float yMax { get { return Math.Max(y, y + h); } }
        public Vector2 min { get { return new Vector2(xMin, yMin); } }
        public Vector2 max { get { return new Vector2(xMax, yMax); } }
        public Vector2 size { get { return new Vector2(w, h); } }
        public Vector2 center { get { return new Vector2(x + w / 2f, y + h / 2f); } }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public bool Overlaps(Rect other)
        {
            return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
        }

        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, w, h); }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }

        public bool Contains(Vector3 point)
        {
            Vector3 d = point - center;
            return Math.Abs(d.x) <= extents.x && Math.Abs(d.y) <= extents.y && Math.Abs(d.z) <= extents.z;
        }
    }

    [Serializable]
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }
}
