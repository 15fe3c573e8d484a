using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the scenario setup tabs that ScenarioSetupView switches between.
/// </summary>
public class SetupTab : MonoBehaviour
{
    /// <summary>
    /// Name of the StringId of the tab's title; also names its tab button.
    /// </summary>
    public string StringIdRaw;

    /// <summary>
    /// The setup view's description text, which the open tab writes to.
    /// </summary>
    public Text TabDescriptionText { get; set; }

    public bool IsTabActive { get; private set; }

    public virtual void Start()
    {
    }

    public virtual bool IsCompleted()
    {
        return true;
    }

    public virtual void OnTabOpened()
    {
        IsTabActive = true;
    }

    public void OnTabClosed()
    {
        IsTabActive = false;
    }

    /// <summary>
    /// Called on every tab when the selected game state changes.
    /// </summary>
    public virtual void GameStateChanged()
    {
    }

    public virtual void OnInfoButton1Click()
    {
    }
}
