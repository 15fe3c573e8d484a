/*
 * Attaches to a GameObject and does nothing at Awake.
 */
using UnityEngine;

public class PostProcessingEnabler : MonoBehaviour
{
    private void Awake()
    {
    }
}
