// Stand-in for Unity's UI (UnityEngine.UI.Image): holds its sprite and fill amount; draws nothing.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
