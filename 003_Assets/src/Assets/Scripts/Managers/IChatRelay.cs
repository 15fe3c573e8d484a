/*
 * Contract for sending chat with a system flag and MessageType, plus a settable player name and a
 * receive event.
 */
using Assets.Scripts.UI;
using UnityEngine;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.Actions;

namespace Assets.Scripts.Managers
{
    public interface IChatRelay
    {
        event OnChatReceived OnChatReceived;

        string PlayerName { get; set; }

        void SendChat(string msg, bool isSystemMessage, MessageType type);
    }
}
