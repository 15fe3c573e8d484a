/*
 * Handler for a received chat message, with its colour and type.
 */
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public delegate void OnChatReceived(string msg, Color color, MessageType type);
}
