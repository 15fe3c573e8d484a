/*
 * Displays one chat tab: its title, an accumulated rich-text log, and a selection state that shows
 * its panel and glow. Selecting a tab raises ChatView's static SelectedTabChanged event, which
 * lets the owning ChatView deselect the tab that was active before. Each received message is split
 * into a bold sender prefix and its content, wrapped in a color tag and appended, and the scroll
 * view is moved a couple of frames later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class ChatViewTab : MonoBehaviour
    {
        public ChatViewTypes Type;

        public Text TabTitle;
        public Text TabContent;
        public Transform MidPanel;
        public ScrollRect ScrollRect;
        public GameObject ButtonGlow;

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;

                if (_isSelected)
                {
                    // Moves the tab to the end of its siblings so it draws above the other tabs.
                    transform.SetAsLastSibling();
                    ButtonGlow.SetActive(true);
                    MidPanel.gameObject.SetActive(true);
                    // The event is raised on every true assignment, even when the tab is already
                    // selected; ChatView ignores a repeat of the active tab.
                    ChatView.FireSelectedTabChangedEvent(this);
                }
                else
                {
                    ButtonGlow.SetActive(false);
                    MidPanel.gameObject.SetActive(false);
                }
                
            }
        }

        public void Awake()
        {
            TabContent.text = "\n";

            switch (Type)
            {
                // None has no localized string, so the enum name is shown instead.
                case ChatViewTypes.None: TabTitle.text = Type.ToString(); break;
                case ChatViewTypes.Social: TabTitle.text = Localizer.Instance.GetString(StringId.Ui_ChatTabSocial); break;
                case ChatViewTypes.Ingame: TabTitle.text = Localizer.Instance.GetString(StringId.Ui_ChatTabInGame); break;
            }
        }

        public void TabClicked(bool disableNotifications)
        {
            // With notifications disabled a tab never selects itself here.
            if (disableNotifications) return;
            IsSelected = true;
        }

        public void MessageReceived(string msg, string hexColor, bool clearAllBefore = false)
        {
            if (clearAllBefore) TabContent.text = string.Empty;

            var sender = string.Empty;
            var content = msg;

            // The message is split at the first colon only: the sender keeps the text up to and
            // including it, and any later colons are put back into the content. For example,
            // "User: at 10:30" gives the sender "User:" and the content " at 10:30".
            if (msg.Contains(":"))
            {
                var splitMsgLength = msg.Split(':').Length;

                sender = msg.Split(':')[0] + ":";
                content = string.Empty;

                var splitString = msg.Split(':');
                for (int i = 1; i < splitMsgLength; i++)
                {
                    content += splitString[i];
                    if (i != splitMsgLength - 1)
                    {
                        content += ":";
                    }
                }
            }

            var finalString = string.Format("<color=#{0}><b>{1}</b>{2}</color>\n", hexColor, sender, content);

            TabContent.text += finalString;
            StartCoroutine(ResetScrollbar());
        }

        IEnumerator ResetScrollbar()
        {
            // Waits two frames so the text and layout can update before the scroll position is
            // set. A value of 0 is the bottom for a bottom-to-top scrollbar.
            yield return null;
            yield return null;
            ScrollRect.verticalScrollbar.value = 0.0f;
        }
    }
}
