// Stand-in for Unity's UI (UnityEngine.UI.Scrollbar): holds its value and handle size, each clamped to 0..1; draws nothing.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float m_Value;
        private float m_Size = 0.2f;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }

        public float size
        {
            get { return m_Size; }
            set { m_Size = Mathf.Clamp01(value); }
        }
    }
}
