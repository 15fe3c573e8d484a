// Stand-in for Unity Standard Assets (UnityStandardAssets.Utility.SimpleMouseRotator): it turns its object with the mouse, and no mouse moves here, so it never turns it.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SimpleMouseRotator : MonoBehaviour
    {
    }
}
