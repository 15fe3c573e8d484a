using Assets.Scripts.UI;

using UnityEngine;

/// <summary>
/// Base type for options panels. Subclasses override Animate and can declare their own Awake.
/// </summary>
public class PanelTopOptions : UIElement {
	
	private void Awake ()
	{
	}

    // Update is called once per frame
    private void Update () {
	}
}
