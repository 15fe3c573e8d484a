using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel with a title, a text and a close button (popups and tutorial steps). Closing hides it,
/// so it can be shown again, and calls the given callback.
/// </summary>
public class InformationPanel : MonoBehaviour
{
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text content;
    [SerializeField]
    private Button closeButton;
    [SerializeField]
    private Text closeButtonLabel;

    public RectTransform RectTransform
    {
        get { return (RectTransform)transform; }
    }

    public void SetContent(string title, string content, string closeButtonLabel, Action onClosed)
    {
        this.title.text = title;
        this.content.text = content;
        this.closeButtonLabel.text = closeButtonLabel;

        // Only the callback of the latest SetContent runs.
        closeButton.onClick.RemoveAllListeners();
        closeButton.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            if (onClosed != null) onClosed();
        });
    }
}
