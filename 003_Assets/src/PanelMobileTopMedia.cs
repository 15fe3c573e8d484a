using UnityEngine;

/// <summary>
/// Behaviour with empty Start and Update. Attaching it has no effect beyond adding the component.
/// </summary>
public class PanelMobileTopMedia : MonoBehaviour
{
    private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
