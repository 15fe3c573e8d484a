/*
 * Shows an enlarged copy of a parameter button's background sprite, titled with its texture name,
 * and hides the panel on Awake and on request.
 */
using Assets.Scripts.UI.ScenarioSetup;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class ImageDetailPanelView : MonoBehaviour
{
	public Image ImageData;
	public Text Title;
	public GameObject Container;

	void Awake()
	{
		Container.SetActive(false);
	}

	public void ShowImageDetail(MethodParameterButtonView script)
	{
		// A button without a sprite leaves the panel as it was.
		if (script.BackgroundImage.sprite == null)
			return;
		ImageData.sprite = script.BackgroundImage.sprite;
		Title.text = script.BackgroundImage.sprite.texture.name;
		Container.SetActive(true);
	}

	public void HideImageDetail()
	{
		Container.SetActive(false);
	}
}
