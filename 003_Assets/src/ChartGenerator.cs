using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chart generator.
/// </summary>
public class ChartGenerator
{
    // Chart image objects
    private readonly int width;
    private readonly int height;
    private readonly List<Vector3> points;
    private readonly Color32 color0;
    private readonly Color32 color1;
    private readonly Color32 color2;
    private byte[] colors;
    private Texture2D result;

    // Thread finished flag
    private bool hasFinished;

    // Finished callback
    public System.Action<Texture2D> OnFinished;

    /// <summary>
    /// Initializes a new instance of the <see cref="ChartGenerator"/> class.
    /// </summary>
    /// <param name="coroutineHolder">MonoBehaviour holding coroutine.</param>
    /// <param name="width">Chart width.</param>
    /// <param name="height">Chart height.</param>
    /// <param name="points">Chart points as Vector3 where x is fixation, y is pupil size and z is saccades.</param>
    public ChartGenerator(MonoBehaviour coroutineHolder, int width, int height, List<Vector3> points, Color32 color0, Color32 color1, Color32 color2)
    {
        // Set chart image objects
        this.width = width;
        this.height = height;
        this.points = points;
        this.color0 = color0;
        this.color1 = color1;
        this.color2 = color2;

        // Thread finished flag
        hasFinished = false;

        // Start checking if chart generation has finished
        coroutineHolder.StartCoroutine(CheckChartFinished());
    }

    /// <summary>
    /// Periodically checks if we chart generation thread has finished
    /// </summary>
    /// <returns>null</returns>
    private IEnumerator CheckChartFinished()
    {
        // Dont do anything until we're done
        while (!hasFinished)
        {
            // Polled once per frame; the texture must be built on the main thread because Unity
            // APIs are not thread-safe.
            yield return null;
        }

        // Create texture
        result = new Texture2D(width, height, TextureFormat.RGBA32, false);
        result.wrapMode = TextureWrapMode.Clamp;
        result.filterMode = FilterMode.Bilinear;
        // The byte array must hold exactly width*height*4 RGBA32 bytes, which GenerateChartThread
        // allocates.
        result.LoadRawTextureData(colors);
        result.Apply();

        // Call the finished callback if there's any 
        if (OnFinished != null)
        {
            OnFinished(result);
        }
    }

    /// <summary>
    /// Generates a chart on a new thread
    /// </summary>
    public void GenerateChart()
    {
        // To prevent the main thread from freezing we will do the chart generation on a separate thread
        System.Threading.Thread t = new System.Threading.Thread(GenerateChartThread);
        // The coroutine started in the constructor waits forever unless this method is called.
        t.Start();
    }

    /// <summary>
    /// Generates a chart
    /// </summary>
    private void GenerateChartThread()
    {
        // Create temp new bitmap
        var newbitmap = new byte[width * height * 4];
        // Colors is assigned before any drawing; hasFinished is set only after all drawing is
        // done.
        colors = newbitmap;

        // If we have more than 1 point we will continue
        if (points.Count > 1)
        {
            // Point calculation variables
            float xMult = 5f * width / InterLevelData.UnityGameState.MaxGameTime;
            // Y values are read as percentages from 0 to 100 of the height, so 50 on a 200-pixel
            // image gives y = 100.
            float yMult = height / 100f;

            // Get the first point
            Vector3 thisPoint = points[0];

            // Create temporary previous point variables
            int prevX = 0;
            int prevY0 = (int)(thisPoint.x * yMult);
            int prevY1 = (int)(thisPoint.y * yMult);
            int prevY2 = (int)(thisPoint.z * yMult);

            // Let's loop all the points so we can draw it on the image
            for (int i = 1; i < points.Count; i++)
            {
                int ix = (int)(i * xMult);
                Vector3 point = points[i];

                // Current point
                int y0 = (int)(point.x * yMult);
                int y1 = (int)(point.y * yMult);
                int y2 = (int)(point.z * yMult);

                // Draw it on the texture
                DrawAALine(prevX, prevY0, ix, y0, color0);
                // Each series is drawn twice, one pixel apart, to make a line two pixels thick.
                DrawAALine(prevX, prevY0 - 1, ix, y0 - 1, color0);
                
                DrawAALine(prevX, prevY1, ix, y1, color1);
                DrawAALine(prevX, prevY1 - 1, ix, y1 - 1, color1);

                DrawAALine(prevX, prevY2, ix, y2, color2);
                DrawAALine(prevX, prevY2 - 1, ix, y2 - 1, color2);

                // Push points data to previous state
                prevX = ix;
                prevY0 = y0;
                prevY1 = y1;
                prevY2 = y2;
            }
        }

        // Set finished to true
        hasFinished = true;
    }

    #region Anti-aliased Line Algorithm.

    private float fpart(float x)
    {
        // Fractional part that handles negatives: -0.25 gives 1.25.
        if (x < 0) return (1f - (x - (int)x));
        return (x - (int)x);
    }

    private float rfpart(float x)
    {
        if (x < 0) return (x - (int)x);
        return (1f - (x - (int)x));
    }

    private byte toAlpha(float a)
    {
        return (byte)Mathf.Clamp((int)(a * 255f), 0, 255); // convert to byte, should always be between (0-255), clamp it just-in-case.
    }

    void DrawAALine(int x0, int y0, int x1, int y1, Color32 color)
    {
        // Steep lines swap x and y so the loop always steps along the longer axis.
        var steep = Mathf.Abs(y1 - y0) > Mathf.Abs(x1 - x0);

        if (steep)
        {
            int t;
            t = x0; x0 = y0; y0 = t;
            t = x1; x1 = y1; y1 = t;
        }
        if (x0 > x1)
        {
            int t;
            t = x0; x0 = x1; x1 = t;
            t = y0; y0 = y1; y1 = t;
        }

        float dx = x1 - x0;
        float dy = y1 - y0;
        // After the swaps dx is at least 0. When both endpoints are the same, dx is 0 and the
        // gradient becomes NaN.
        float gradient = dy / dx;

        // handle first endpoint
        var xend = x0;
        var yend = y0 + gradient * (xend - x0);
        // Endpoints are drawn at half coverage.
        var xgap = 0.5f;
        var xpx11 = xend;
        var ypx11 = (int)yend;

        if (steep)
        {
            color.a = toAlpha(rfpart(yend) * xgap);
            DrawPoint(ypx11, (int)xpx11, color);
            color.a = toAlpha(fpart(yend) * xgap);
            DrawPoint(ypx11 + 1, (int)xpx11 , color);
        }
        else
        {
            color.a = toAlpha(rfpart(yend) * xgap);
            DrawPoint((int)xpx11, ypx11, color);
            color.a = toAlpha(fpart(yend) * xgap);
            DrawPoint((int)xpx11, ypx11+1, color);
        }

        var intery = yend + gradient; // first y-intersection for the main loop

        // handle second endpoint
        xend = x1;
        yend = y1 + gradient * (xend - x1);
        xgap = 0.5f;
        var xpx12 = xend;
        var ypx12 = (int)yend;

        if (steep)
        {
            color.a = toAlpha(rfpart(yend) * xgap);
            DrawPoint(ypx12, (int)xpx12, color);
            color.a = toAlpha(fpart(yend) * xgap);
            DrawPoint(ypx12 + 1, (int)xpx12, color);
        }
        else
        {
            color.a = toAlpha(rfpart(yend) * xgap);
            DrawPoint((int)xpx12, ypx12, color);
            color.a = toAlpha(fpart(yend) * xgap);
            DrawPoint((int)xpx12, ypx12 + 1, color);
        }

        if (steep)
        {
            for (int x = (int)(xpx11 + 1); x <= xpx12 - 1; x++)
            {
                color.a = toAlpha(rfpart(intery));
                DrawPoint((int)intery, x, color);
                color.a = toAlpha(fpart(intery));
                DrawPoint((int)intery + 1, x, color);
                intery = intery + gradient;
            }
        }
        else
        {
            for (int x = (int)(xpx11 + 1); x <= xpx12 - 1; x++)
            {
                color.a = toAlpha(rfpart(intery));
                DrawPoint(x, (int)intery, color);
                color.a = toAlpha(fpart(intery));
                DrawPoint(x, (int)intery + 1, color);
                intery = intery + gradient;
            }
        }
    }

    #endregion

    /// <summary>
    /// Draws a point on the bitmap
    /// </summary>
    /// <param name="x">X coord.</param>
    /// <param name="y">Y coord.</param>
    /// <param name="color">Color.</param>
    private void DrawPoint(int x, int y, Color32 color)
    {
        // If this point is out of bounds, return.
        if (x <= 0 || x >= width || y <= 0 || y >= height) return;

        // Get pixel position
        int pos = ((y * width) + x) * 4;

        // Only update alpha if there's something + drawn there
        int alpha = color.a + colors[pos + 3];
        if (alpha > 255)
        {
            alpha = 255;
        }

        // Update color pixels
        colors[pos] = (byte)color.r;
        colors[pos + 1] = (byte)color.g;
        colors[pos + 2] = (byte)color.b;
        colors[pos + 3] = (byte)alpha;
    }
}
