/*
 * Handler for a chat message the user sends, with its type.
 */
namespace Assets.Scripts.Managers
{
    public delegate void OnChatSend(string msg, MessageType type);
}
