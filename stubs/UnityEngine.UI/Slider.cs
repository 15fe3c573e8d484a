// Stand-in for Unity's UI (UnityEngine.UI.Slider): holds its value clamped to its range (0..1) and fires onValueChanged when it changes; draws nothing.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        private float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float newValue = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == newValue)
                    return;
                m_Value = newValue;
                onValueChanged.Invoke(newValue);
            }
        }
    }
}
