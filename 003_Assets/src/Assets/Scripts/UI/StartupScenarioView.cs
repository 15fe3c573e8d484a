/*
 * Forwards a play request to whatever handler subscribed to OnClicked, logging an error when none
 * did, and hides its parent object when disabled.
 */
using Assets.Scripts.Managers;
using UnityEngine;

namespace Assets.Scripts.UI
{
  public class StartupScenarioView : UIElement
  {
    public UnityEngine.UI.Image _gradient;

    public event OnScenarioStartClicked OnClicked;

    public void Play()
    {
      if (OnClicked != null)
        OnClicked();
      else
        Debug.LogError("StartupScenarioView: OnClicked is null");
    }

    public void Disable()
    {
      GetComponent<Animator>().SetBool("Clicked", true);
      transform.parent.gameObject.SetActive(false);
    }
  }
}
