using UnityEngine;

/// <summary>
/// The base of all tutorial-holders.
/// </summary>
public abstract class TutorialHolder : MonoBehaviour
{
    [SerializeField] private ScenarioView descriptionView;
    [SerializeField] private GameObject loadingBar;

    public abstract void StartTutorial();

    protected virtual void Awake()
    {
        // The loading bar stays visible until Initialize runs with the tutorial content.
        loadingBar.SetActive(true);
    }

    /// <summary>
    /// Initialize the holder with some generic content about
    /// the provided tutorial and hide the loading-bar (if available).
    /// </summary>
    /// <param name="title">Title of the tutorial holding class</param>
    /// <param name="description">Description of the tutorial holding class</param>
    protected void Initialize(string title, string description)
    {
        loadingBar.SetActive(false);
        // The description view is optional. The loading bar is not, and a missing one throws.
        if (descriptionView)
        {
            descriptionView.Init(title, description);
        }
    }
}
