/*
 * Lobby chat window that appends colored rich-text messages to a log and sends typed input through
 * the OnChatSend event. Awake finds the child controls and shows the input field and send button.
 * It wires both the button and the input's validation hook, so either a click or Enter sends the
 * message. OnPressedEnter brings the window to the front and focuses the input. The nested
 * ChatDisappearCoroutine is a hand-written enumerator that waits for a duration and then hides a
 * game object.
 */
using System;
using System.Collections;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using Assets.Scripts.Managers;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

namespace Assets.Scripts.UI
{
    public class LobbyChatView : UIElement
    {
        private bool _isPersistent;
        private Text _chatText;
        private InputField _chatInputText;
        private Scrollbar _scrollbar;
        private Button _sendButton;

        public bool IsPersistent                        
        {
            get
            {
                return _isPersistent;
            }
            set
            {
                _isPersistent = value;
            }
        }

        public Action<string> SendRpcCallback;          
        /// <summary>
        /// Raised only by SendChatInput, with the raw input text and MessageType.Chat.
        /// </summary>
        public event OnChatSend OnChatSend;             

        // Use this for initialization
        private void Awake()
        {
            _chatText = GetComponentInChildren<Text>();

            _chatInputText = GetComponentInChildren<InputField>();
            _chatInputText.gameObject.SetActive(false);

            // First throws InvalidOperationException if no child button is named "SendButton".
            _sendButton = GetComponentsInChildren<Button>().First(x => x.name.Equals("SendButton"));
            _sendButton.gameObject.SetActive(false);

            _scrollbar = GetComponentInChildren<Scrollbar>();

            IsPersistent = true;

            // Sends a synthetic pointer click to the input field, built from the current
            // EventSystem.
            _chatInputText.OnPointerClick(new PointerEventData(EventSystem.current));

            _sendButton.onClick.AddListener(SendChatInput);

            SetChatInputField(true);

            // Removing the handler before adding it keeps it from being attached twice if this
            // wiring runs again.
            _chatInputText.onValidateInput -= OnValidateChatText;
            _chatInputText.onValidateInput += OnValidateChatText;
        }

        /// <summary>
        /// Receives a chat message and adds it to the chat window.
        /// </summary>
        /// <param name="str"> Chat Message.</param>
        /// <param name="color"> Text Color.</param>
        public void ReceiveChat(string str, Color color, MessageType type)
        {
            gameObject.SetActive(true);
            // The Color is converted to Color32 for ColorToHex. For example, pure red wraps the
            // message in <color=#FF0000>…</color>, which Unity rich text renders.
            str = "<color=#" + ColorToHex(color) + ">" + str + "</color>";
            _chatText.text = _chatText.text + str + "\n";
            // The scrollbar is reset to 0 after each appended message.
            _scrollbar.value = 0;
        }

        private string ColorToHex(Color32 color)
        {
            // Each channel becomes two uppercase hex digits and alpha is dropped, so (255,128,0)
            // gives "FF8000".
            return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        }

        /// <summary>
        /// Returning '\0' tells the InputField to drop the character, so Enter is never inserted.
        /// It sends the message when there is text and does nothing on an empty field.
        /// </summary>
        public char OnValidateChatText(string text, int charIndex, char addedChar)
        {
            if (addedChar == '\n')
            {
                if (text.Length > 0)
                {
                    SendChatInput();
                    _chatInputText.text = string.Empty;
                }
                return '\0';
            }
            return addedChar;
        }

        /// <summary>
        /// Returns whether the input is active in the hierarchy, so the caller can tell whether the
        /// chat can take typing.
        /// </summary>
        public bool OnPressedEnter()
        {
            //move to top
            if (!_chatInputText.isFocused)
            {
                // Moving the window to last sibling draws it above its siblings.
                transform.SetAsLastSibling();

                EventSystem.current.SetSelectedGameObject(_chatInputText.gameObject);
            }
            return _chatInputText.gameObject.activeInHierarchy;
        }

        private void SendChatInput()
        {
            // Input that is only whitespace is ignored and left in the field. Any other input is
            // sent untrimmed.
            if (_chatInputText.text.Trim() != string.Empty)
            {
                if (OnChatSend != null) OnChatSend(_chatInputText.text, MessageType.Chat);
                _chatInputText.text = string.Empty;
            }
        }

        private void SetChatInputField(bool isActive)
        {
            _chatInputText.gameObject.SetActive(isActive);
            _sendButton.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// State 0 adds the frame time on each MoveNext and returns true, so the coroutine yields
        /// once per frame. When the timer passes the duration, the next MoveNext hides the object
        /// and ends. Current returns the state number. Reset restarts the wait.
        /// </summary>
        private class ChatDisappearCoroutine : IEnumerator
        {
            private int _state = 0;
            private float _timer = 0;

            private readonly float _duration;
            private readonly GameObject _go;

            public ChatDisappearCoroutine(float duration, GameObject go)
            {
                _duration = duration;
                _go = go;
            }

            public bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        _timer += Time.deltaTime;
                        if (_timer > _duration)
                            _state += 1;
                        return true;
                    case 1:
                        _go.SetActive(false);
                        return false;
                    default:
                        return false;
                }
            }

            public void Reset()
            {
                _timer = 0;
                _state = 0;
            }

            public object Current
            {
                get
                {
                    return _state;
                }
            }
        }
    }

}
