// Stand-in for TextMesh Pro (TMPro.TMP_Text, TextMeshPro, TextMeshProUGUI): the text components hold their text, size and alignment; nothing is drawn.
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center = 514
    }

    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public virtual string text { get; set; }

        public float fontSize { get; set; }

        public TextAlignmentOptions alignment { get; set; }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
