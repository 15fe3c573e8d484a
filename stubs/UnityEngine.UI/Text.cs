// Stand-in for Unity's UI (UnityEngine.UI.Text): holds its text, font and size, and estimates its preferred size from them; draws nothing.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        [System.NonSerialized] private readonly TextGenerator m_TextCache = new TextGenerator();

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public Font font { get; set; }

        public int fontSize { get; set; } = 14;

        // No best fit is done here, so the size used is the font size.
        public TextGenerator cachedTextGenerator
        {
            get
            {
                m_TextCache.fontSizeUsedForBestFit = fontSize;
                return m_TextCache;
            }
        }

        // Estimate: half the font size per character of the longest line.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in m_Text.Split('\n'))
                    longest = Mathf.Max(longest, line.Length);
                return longest * fontSize * 0.5f;
            }
        }

        // Estimate: one font size per line.
        public virtual float preferredHeight
        {
            get { return m_Text.Split('\n').Length * fontSize; }
        }
    }
}
