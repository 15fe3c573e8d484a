/*
 * Base panel for scenario details; subclasses override SetPanelInformation to fill its text and
 * image fields.
 */
using Assets.Scripts.Managers;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioDetailsPanel : MonoBehaviour
{
    public Text Title;
    public Text Description;
    public Image Image;

    public virtual void SetPanelInformation()
    {
        Debug.Log("I am ScenarioDetails ");
    }
}
