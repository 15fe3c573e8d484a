using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Marks the remote copy of the teacher avatar, whose state comes from the network.
    /// </summary>
    public class AvatarReceiver : MonoBehaviour
    {
    }
}
