/*
 * One entry in a score panel showing an action's time, title and content, with a result
 * description that can be expanded. Init fills the texts and marks the entry collapsed.
 * ToggleExpand flips the state, setting the icon to 0 degrees and showing the result holder when
 * expanded, or 90 degrees and hiding it when collapsed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePanelActionEntry: MonoBehaviour
{
    public bool IsExpanded { get; private set; }

    [SerializeField]
    private RectTransform expandIconTR;
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text contentText;
    [SerializeField]
    private GameObject actionResultHolder;
    [SerializeField]
    private Text actionResultDescription;

    public void Init(string time, string title, string content, string resultDescription)
    {
        timeText.text = time;
        titleText.text = title;
        contentText.text = content;
        actionResultDescription.text = resultDescription;

        // Only the flag is reset; the icon rotation and result holder stay as they are until
        // ToggleExpand runs.
        IsExpanded = false;
    }

    public void ToggleExpand()
    {
        IsExpanded = !IsExpanded;

        if ( IsExpanded )
        {
            expandIconTR.localEulerAngles = new Vector3(0, 0, 0);
            actionResultHolder.SetActive(true);
        }
        else
        {
            expandIconTR.localEulerAngles = new Vector3(0, 0, 90);
            actionResultHolder.SetActive(false);
        }
    }
}
