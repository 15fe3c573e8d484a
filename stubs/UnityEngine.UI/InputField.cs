// Stand-in for Unity's UI (UnityEngine.UI.InputField): holds its text and focus, fires onValueChanged when the text changes; no keyboard here, draws nothing.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A left click or ActivateInputField on an enabled field sets isFocused at once, unlike Unity,
    /// which focuses the field on its next update; disabling clears it.
    /// </summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string m_Text = string.Empty;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        // Called for each typed character; nothing is typed here.
        public OnValidateInput onValidateInput { get; set; }

        public Graphic placeholder { get; set; }

        public bool isFocused { get; private set; }

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                    return;
                m_Text = value ?? string.Empty;
                onValueChanged.Invoke(m_Text);
            }
        }

        public void ActivateInputField()
        {
            if (!isActiveAndEnabled)
                return;
            isFocused = true;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            ActivateInputField();
        }

        protected override void OnDisable()
        {
            isFocused = false;
            base.OnDisable();
        }
    }
}
