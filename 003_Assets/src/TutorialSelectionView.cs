using Assets.Scripts;
using UnityEngine;

public class TutorialSelectionView : MonoBehaviour
{
    [SerializeField] private GameObject canvas;
    [SerializeField] private LoadingBarView loadingBar;

    public void ShowLoadingBar(float minimumDuration)
    {
        canvas.SetActive(false);
        // The selection canvas is hidden, and the bar runs for at least minimumDuration.
        loadingBar.StartLoadingBar(minimumDuration);
    }

    // Mobile only, invoked either by tutorial itself or upon clicking the menu-button while tutorial is in progress
    public void ReturnToMenu()
    {
        // The active tutorial is cleared before the menu scene loads.
        InterLevelData.ActiveTutorial = null;
        KarmaNetwork.LoadLevel("MainMenuScene");
    }
}
