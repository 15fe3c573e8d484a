using System.Collections.Generic;

namespace Assets.Scripts.UI.Chart
{
    /// <summary>
    /// Specifies what informaion the chart should draw.
    /// </summary>
    public class ChartInfo
    {

        /// <summary>
        /// Class constructor.
        /// </summary>
        public ChartInfo()
        {
            // The default chart size is 320x240.
            Height = 240;
            Width = 320;
            Series = new List<SerieInfo>();
            Bars = new List<BarInfo>();
        }

        /// <summary>
        /// Gets or sets the x field name.
        /// </summary>
        /// <value>The x field name.</value>
        public string XFieldName { get; set; }

        /// <summary>
        /// Gets or sets the y field name.
        /// </summary>
        /// <value>The y field name.</value>
        public string YFieldName { get; set; }

        /// <summary>
        /// Gets or sets the type of the chart.
        /// </summary>
        /// <value>The type of the chart.</value>
        public int ChartType { get; set; }

        /// <summary>
        /// Gets or sets the x axis label.
        /// </summary>
        /// <value>The x axis label.</value>
        public string XAxisLabel { get; set; }

        /// <summary>
        /// Gets or sets the y axis label.
        /// </summary>
        /// <value>The y axis label.</value>
        public string YAxisLabel { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the bars info.
        /// </summary>
        /// <value>The bars.</value>
        public List<BarInfo> Bars { get; set; }

        /// <summary>
        /// Gets the series info.
        /// </summary>
        /// <value>The series.</value>
        public List<SerieInfo> Series { get; private set; }
     }

    /// <summary>
    /// Specifies the bar info to use for a chart.
    /// </summary>
    public class BarInfo
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public BarInfo() { }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="width">Width.</param>
        /// <param name="a">Alpha.</param>
        /// <param name="r">Red.</param>
        /// <param name="g">Green.</param>
        /// <param name="b">Blue.</param>
        public BarInfo(int width, int a, int r, int g, int b)
        {
            Width = width;
            // Components are stored as given, with no clamping to 0–255.
            SetColor(a, r, g, b);
        }

        /// <summary>
        /// Gets or sets the width of the bar.
        /// </summary>
        /// <value>The width.</value>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the alpha color.
        /// </summary>
        /// <value>The alpha.</value>
        public int A { get; set; }

        /// <summary>
        /// Gets or sets the red color.
        /// </summary>
        /// <value>The red.</value>
        public int R { get; set; }

        /// <summary>
        /// Gets or sets the blue color.
        /// </summary>
        /// <value>The blue.</value>
        public int B { get; set; }

        /// <summary>
        /// Gets or sets the green color.
        /// </summary>
        /// <value>The green.</value>
        public int G { get; set; }

        /// <summary>
        /// Sets the color.
        /// </summary>
        /// <param name="a">Alpha.</param>
        /// <param name="r">Red.</param>
        /// <param name="g">Green.</param>
        /// <param name="b">Blue.</param>
        public void SetColor(int a, int r, int g, int b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }
    }

    /// <summary>
    /// Specifies which info to use when generating the serie statistics.
    /// </summary>
    public class SerieInfo
    {
        /// <summary>
        /// Class constructor.
        /// </summary>
        public SerieInfo() { }

        /// <summary>
        /// Gets or sets the name of the serie.
        /// </summary>
        /// <value>The name of the serie.</value>
        public string SerieName { get; set; }

        /// <summary>
        /// Gets or sets the values of the serie.
        /// </summary>
        /// <value>The values.</value>
        public object Values { get; set; }
    }
}
