/*
 * Runs an in-game chat window with tabbed message panes that hides itself after a period without
 * activity. Incoming messages pass through ReceiveChat, which shows the window, restarts the hide
 * countdown and sends the text to a Social or Ingame tab based on the message type. Outgoing text
 * is raised through OnChatSend when Enter is pressed a second time. Tabs are found among the
 * children of TabContainer in Awake, and selection between them is coordinated through the static
 * SelectedTabChanged event, which every enabled ChatView listens to. The countdown is a
 * hand-written enumerator that adds up frame time and deactivates the window unless IsPersistent
 * is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts.Managers;

using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class ChatView : UIElement
    {
        public new event OnChatSend OnChatSend;
        public System.Action<string> SendRpcCallback;

        /// <summary>
        /// Because this event is static, a tab that selects itself notifies every enabled ChatView,
        /// not only the one that owns it.
        /// </summary>
        public static event System.Action<ChatViewTab> SelectedTabChanged;

        private bool _isPersistent;

        public bool IsPersistent
        {
            get { return _isPersistent; }
            // The value is forwarded to the countdown, which checks it when time runs out. Setting
            // it before Awake throws, because the countdown is created there.
            set
            {
                _isPersistent = value;
                _timeoutCoroutine.IsPersistent = value;
            }
        }

        public bool DisableNotifications { get; set; }

        public ChatViewTab ActiveTab { get; set; }

        public Dictionary<ChatViewTypes, ChatViewTab> ChatViewTabs { get; set; }

        #region UI Vars

        private Button _sendButton;
        private InputField _chatInputText;
        private Transform _tabContainerTransform;

        #endregion

        #region Game Logic Vars

        private ChatDisappearCoroutine _timeoutCoroutine;
        /// <summary>
        /// Seconds of frame time without a reset before the window hides.
        /// </summary>
        private const float ChatTimeoutDuration = 18;

        #endregion

        #region MonoBehaviour Calls

        public void Awake()
        {
            Type = PanelTypes.Chat;

            _chatInputText = GetComponentInChildren<InputField>();
            _chatInputText.gameObject.SetActive(false);

            // First throws if no child button is named SendButton.
            _sendButton = GetComponentsInChildren<Button>().First(x => x.name.Equals("SendButton"));
            _sendButton.gameObject.SetActive(false);

            _timeoutCoroutine = new ChatDisappearCoroutine(ChatTimeoutDuration, gameObject);
            _tabContainerTransform = transform.Find("TabContainer");
            
            ChatViewTabs = new Dictionary<ChatViewTypes, ChatViewTab>();
            // This must run before the next line: the Social tab has to be among the registered
            // children or the dictionary lookup throws.
            RegisterTabs();

            // OnEnable runs after Awake, so this view is not yet subscribed to SelectedTabChanged
            // when the tab selects itself. For that reason ActiveTab is set directly on the next
            // line.
            ChatViewTabs[ChatViewTypes.Social].TabClicked(DisableNotifications);
            ActiveTab = ChatViewTabs[ChatViewTypes.Social];
        }

        public void OnEnable()
        {
            SelectedTabChanged += OnSelectedChatViewTabChanged;
        }

        public void OnDisable()
        {
            SelectedTabChanged -= OnSelectedChatViewTabChanged;

            if (_timeoutCoroutine != null)
            {
                // The countdown is started through CoroutineStarter rather than by this component,
                // so it is stopped explicitly when the view is disabled.
                CoroutineStarter.StopCoroutine(_timeoutCoroutine);
            }
        }

        #endregion

        #region Public Calls

        public void ReceiveChat(string str, Color color, MessageType type)
        {
            // With notifications disabled the message is still written to its tab, but the window
            // is not shown and its countdown is not restarted.
            if (!DisableNotifications)
            {
                gameObject.SetActive(true);

                if (_timeoutCoroutine != null)
                {
                    // Reset, then stop, then start restarts the countdown from zero, so each new
                    // message gets a full 18 seconds on screen.
                    _timeoutCoroutine.Reset();
                    CoroutineStarter.StopCoroutine(_timeoutCoroutine);

                    CoroutineStarter.StartCoroutine(_timeoutCoroutine);
                }
            }
            
            // The window is shown before the message type is checked, so even a message that no
            // tab accepts reveals it.
            RenderReceivedChatToTab(str, ColorToHex(color), type);
        }

        /// <summary>
        /// Color converts implicitly to Color32, so each channel is a byte and alpha is dropped.
        /// For example, (255, 128, 0) becomes FF8000, which the tab places after a # in a rich-text
        /// color tag.
        /// </summary>
        private string ColorToHex(Color32 color)
        {
            var hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
            return hex;
        }

        /// <summary>
        /// Enter toggles between opening the input field and sending. The countdown is stopped
        /// while the user types and is started again by SendChat. The return value says whether the
        /// input field is active afterwards: false after a send, and true after opening it while
        /// the view is active in the hierarchy.
        /// </summary>
        public bool OnPressedEnter()
        {
            _timeoutCoroutine.Reset();
            CoroutineStarter.StopCoroutine(_timeoutCoroutine);
            if (_chatInputText.gameObject.activeInHierarchy==true)
            {
                SendChat();
            }       
            else
            {
                gameObject.SetActive(true);
                SetChatInputField(true);
                // Moves the window to the end of its siblings so the input is drawn above other
                // panels.
                transform.SetAsLastSibling();
                UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(_chatInputText.gameObject, null);
                // A synthetic pointer click makes the InputField take focus, so typing can start
                // at once.
                _chatInputText.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            }
            return _chatInputText.gameObject.activeInHierarchy;
        }

        public void SendChat()
        {
            // Empty text raises no event, but the input is still closed and the countdown
            // restarted.
            if (_chatInputText.text != string.Empty)
            {
                if (OnChatSend != null)
                {
                   OnChatSend(_chatInputText.text, MessageType.Chat);
                }
                _chatInputText.text = string.Empty;
            }
            SetChatInputField(false);
            CoroutineStarter.StartCoroutine(_timeoutCoroutine);
        }


        public void CloseChatView()
        {
            gameObject.SetActive(false);
            SetChatInputField(false);
        }

        private void SetChatInputField(bool isActive)
        {
            _chatInputText.gameObject.SetActive(isActive);
            _sendButton.gameObject.SetActive(isActive);
        }
        #endregion

        #region Private/Protected Calls

        /// <summary>
        /// Every child of TabContainer must carry a ChatViewTab with a distinct Type. A missing
        /// component throws on tab.Type, and a duplicate Type makes Add throw.
        /// </summary>
        private void RegisterTabs()
        {
            for (int i = 0; i < _tabContainerTransform.childCount; i++)
            {
                var tab = _tabContainerTransform.GetChild(i).GetComponent<ChatViewTab>();
                ChatViewTabs.Add(tab.Type, tab);
            }
        }

        private void RenderReceivedChatToTab(string str, string color, MessageType messageType)
        {
            ChatViewTypes type;

            // Connection and Chat go to Social, and Dealing and Misbehaviour go to Ingame. Any
            // other type maps to None and is dropped.
            switch (messageType)
            {
                case MessageType.Connection:
                case MessageType.Chat: type = ChatViewTypes.Social; break;
                case MessageType.Dealing:
                case MessageType.Misbehaviour: type = ChatViewTypes.Ingame; break;
                default: type = ChatViewTypes.None; break;
            }
            
            if (type == ChatViewTypes.None)
            {
                return;
            }

            // Dealing messages reach the Ingame tab only when the local user is a spectator.
            if (messageType == MessageType.Dealing && !KarmaNetwork.IsSpectator)
            {
                return;
            }

            var tab = ChatViewTabs[type];
            tab.MessageReceived(str, color);
            // Switches to the tab that just received text, unless notifications are disabled.
            tab.TabClicked(DisableNotifications);
        }

        private void OnSelectedChatViewTabChanged(ChatViewTab selectedTab)
        {
            if (ActiveTab != null && ActiveTab != selectedTab)
            {
                // Setting IsSelected to false does not raise SelectedTabChanged, so deselecting
                // the old tab does not re-enter this handler.
                ActiveTab.IsSelected = false;
            }

            ActiveTab = selectedTab;
        }
        
        public static void FireSelectedTabChangedEvent(ChatViewTab selectedTab)
        {
            if (SelectedTabChanged != null)
            {
                SelectedTabChanged(selectedTab);
            }
        }

        /// <summary>
        /// While in state 0 it adds up frame time. Once the total passes the duration it moves to
        /// state 1, and on the following step it deactivates the game object unless IsPersistent is
        /// true, then ends. Reset returns it to state 0 with a zero timer, so the same instance can
        /// be started again.
        /// </summary>
        private class ChatDisappearCoroutine : IEnumerator
        {
            private int _state;
            private float _timer;
            public bool IsPersistent;

            private readonly float _duration;
            private readonly GameObject _go;

            public ChatDisappearCoroutine(float duration, GameObject go)
            {
                _duration = duration;
                _go = go;
            }

            public bool MoveNext()
            {
                if (_state == 0)
                {
                    _timer += Time.deltaTime;
                    if (_timer > _duration)
                    {
                        _state++;
                    }
                    // Returning true with a boxed int as Current makes the coroutine wait one
                    // frame per step.
                    return true;
                }
                if (_state == 1)
                {
                    if (!IsPersistent) _go.SetActive(false);
                    return false;
                }
                return false;
            }

            public void Reset()
            {
                _timer = 0;
                _state = 0;
            }

            public object Current { get { return _state; } }
        }

        #endregion
    }
}
