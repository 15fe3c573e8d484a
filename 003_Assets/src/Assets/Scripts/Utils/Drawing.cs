using UnityEngine;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Draws lines, brush strokes and bezier curves into a Texture2D with SetPixel. Pixel (x, y)
    /// is the point (x, y); each pixel is sampled NumSamples times over its area and blended by
    /// the covered share. Callers call Apply on the texture.
    /// </summary>
    public static class Drawing
    {
        /// <summary>
        /// Samples per pixel (the value is the count).
        /// </summary>
        public enum Samples
        {
            Samples4 = 4,
        }

        public static Samples NumSamples = Samples.Samples4;

        /// <summary>
        /// A point of a bezier path with its incoming (control1) and outgoing (control2) handles.
        /// </summary>
        public class BezierPoint
        {
            public Vector2 main;
            public Vector2 control1;
            public Vector2 control2;

            public BezierPoint(Vector2 main, Vector2 control1, Vector2 control2)
            {
                this.main = main;
                this.control1 = control1;
                this.control2 = control2;
            }
        }

        /// <summary>
        /// A line of the given width from one point to another; returns the texture.
        /// </summary>
        public static Texture2D DrawLine(Vector2 from, Vector2 to, float w, Color col, Texture2D tex)
        {
            Paint(from, to, w / 2f, col, tex, float.PositiveInfinity);
            return tex;
        }

        /// <summary>
        /// As DrawLine, with an outline of strokeWidth in strokeCol around the line when stroke is
        /// set.
        /// </summary>
        public static Texture2D DrawLine(Vector2 from, Vector2 to, float w, Color col, Texture2D tex, bool stroke, Color strokeCol, float strokeWidth)
        {
            if (stroke)
            {
                Paint(from, to, w / 2f + strokeWidth, strokeCol, tex, float.PositiveInfinity);
            }
            Paint(from, to, w / 2f, col, tex, float.PositiveInfinity);
            return tex;
        }

        /// <summary>
        /// A brush stroke of the given width; the colour fades from the centre line to the edge,
        /// and hardness steepens the fade (opacity = (1 - distance / radius) * hardness, at most 1).
        /// </summary>
        public static void PaintLine(Vector2 from, Vector2 to, float width, Color col, float hardness, Texture2D tex)
        {
            Paint(from, to, width / 2f, col, tex, hardness);
        }

        /// <summary>
        /// The cubic bezier path through the points, drawn as short lines of the given width.
        /// </summary>
        public static void DrawBezier(BezierPoint[] points, float width, Color col, Texture2D tex)
        {
            for (int i = 0; i + 1 < points.Length; i++)
            {
                Vector2 p0 = points[i].main;
                Vector2 p1 = points[i].control2;
                Vector2 p2 = points[i + 1].control1;
                Vector2 p3 = points[i + 1].main;
                // One segment per pixel of the control polygon's length, which bounds the curve's.
                int segments = Mathf.Max(1, Mathf.CeilToInt(Vector2.Distance(p0, p1) + Vector2.Distance(p1, p2) + Vector2.Distance(p2, p3)));
                Vector2 prev = p0;
                for (int s = 1; s <= segments; s++)
                {
                    Vector2 next = Bezier(p0, p1, p2, p3, (float)s / segments);
                    DrawLine(prev, next, width, col, tex);
                    prev = next;
                }
            }
        }

        private static Vector2 Bezier(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, float t)
        {
            float u = 1f - t;
            return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
        }

        /// <summary>
        /// Blends col into every pixel near the segment by the share of its samples within radius
        /// of it, each sample weighted by the hardness fade (infinite hardness: solid).
        /// </summary>
        private static void Paint(Vector2 from, Vector2 to, float radius, Color col, Texture2D tex, float hardness)
        {
            if (radius <= 0f)
                return;

            int minX = Mathf.Max(0, Mathf.FloorToInt(Mathf.Min(from.x, to.x) - radius - 1));
            int maxX = Mathf.Min(tex.width - 1, Mathf.CeilToInt(Mathf.Max(from.x, to.x) + radius + 1));
            int minY = Mathf.Max(0, Mathf.FloorToInt(Mathf.Min(from.y, to.y) - radius - 1));
            int maxY = Mathf.Min(tex.height - 1, Mathf.CeilToInt(Mathf.Max(from.y, to.y) + radius + 1));

            // Samples on a square grid over the pixel, e.g. 2 x 2 for Samples4.
            int grid = Mathf.Max(1, Mathf.RoundToInt(Mathf.Sqrt((int)NumSamples)));
            float sampleCount = grid * grid;

            for (int x = minX; x <= maxX; x++)
            {
                for (int y = minY; y <= maxY; y++)
                {
                    float coverage = 0f;
                    for (int sx = 0; sx < grid; sx++)
                    {
                        for (int sy = 0; sy < grid; sy++)
                        {
                            var p = new Vector2(x - 0.5f + (sx + 0.5f) / grid, y - 0.5f + (sy + 0.5f) / grid);
                            float d = DistanceToSegment(p, from, to);
                            if (d <= radius)
                            {
                                coverage += float.IsPositiveInfinity(hardness) ? 1f : Mathf.Clamp01((1f - d / radius) * hardness);
                            }
                        }
                    }

                    if (coverage <= 0f)
                        continue;

                    float alpha = coverage / sampleCount * col.a;
                    Color old = tex.GetPixel(x, y);
                    tex.SetPixel(x, y, Color.Lerp(old, col, alpha));
                }
            }
        }

        private static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float lengthSq = ab.sqrMagnitude;
            float t = lengthSq > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / lengthSq) : 0f;
            return Vector2.Distance(p, a + ab * t);
        }
    }
}
