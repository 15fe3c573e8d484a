/*
 * Tab whose IsSelected setter switches its highlight and its content on or off together, so the
 * two always match the stored flag.
 */
using UnityEngine;

public class ScenarioInfoViewTab: MonoBehaviour
{
    public GameObject HighlightedBackground; 
    public GameObject ContentGameObject;
    public ScenarioInfoTabs Type;

    private bool _isSelected = false;

    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            HighlightedBackground.SetActive(_isSelected);
            ContentGameObject.SetActive(_isSelected);
        }
    }
}
