using UnityEngine;

/// <summary>
/// Handles interactions between Whiteboard GameObject (and its GazeTarget) and students
/// </summary>
public class WhiteboardGazeInteractions : MonoBehaviour
{
    private static WhiteboardGazeInteractions instance = null;

    [SerializeField]
    GazeTarget gazeTarget;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (this != instance)
        {
            Debug.LogError("Multiple whiteboards in scene!");
            // Destroys only this component, so the first whiteboard still keeps the static
            // reference.
            Destroy(this);
        }
    }

    /// <summary>
    /// Called when the whiteboard is clsoed
    /// </summary>
    public static void OnBoardClosed()
    {
        // Interest thing
        if (instance != null)
            GazeManager.IncreaseTargetAttractivenessTemporarily(instance.gazeTarget, 1.5f, 10.0f);
    }
}
