/*
 * None is 0, so an unset message type reads as None.
 */
namespace Assets.Scripts.Managers
{
    public enum MessageType
    {
        None,
        Chat,
        Misbehaviour,
        Dealing,
        Connection,
    }
}
