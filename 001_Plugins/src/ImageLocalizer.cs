/*
 * Gives the sibling Image the sprite listed for the current language. Init runs from Start and is
 * public, and it logs an error when the chosen node has no sprite.
 */
using System;
using System.Linq;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class ImageLocalizer : MonoBehaviour
{
    public Image ImageComponent;
    [SerializeField] private ImageLocalizerNode[] ImageNodes = new ImageLocalizerNode[2];

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        Image imageComponent = GetComponent<Image>();
        if (imageComponent)
        {
            ImageComponent = imageComponent;
            // With no matching node, this yields a default node whose Image is null, which lands
            // in the error branch. Two nodes for the same language make SingleOrDefault throw.
            ImageLocalizerNode node = ImageNodes.SingleOrDefault(x => x.Ltype == Localizer.Instance.CurrentLanguage);

            if (node.Image != null)
            {
                ImageComponent.sprite = node.Image;
            }
            else
            {
                Debug.LogError("Associated Image Could not found !");
            }
        }
    }

    [Serializable]
    public struct ImageLocalizerNode
    {
        public LanguageType Ltype;
        public Sprite Image;
    }
}
