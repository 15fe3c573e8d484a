/*
 * Shows a spec name with a five-slot star rating. Set resets every slot to the empty sprite, then
 * gives the first starCount slots the filled sprite and sets their Appear animator flag.
 */
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

public class SpecStarView : Assets.Scripts.UI.UIElement
{
    public Text SpecNameText;
    public RectTransform StarsParent;

    public void Set(string specName, int starCount)
    {
        SpecNameText.text = specName;

        //Empty stars
        for (int i = 0; i < 5; i++)
        {
            var emptyImg = StarsParent.Find("Image_Star" + i).gameObject;
            var img = emptyImg.GetComponentInChildren<Image>();
            img.sprite = Assets.Scripts.KarmaResources.Load<Sprite>(Assets.Scripts.ResourceType.StarEmpty);
        }

        //Filled stars
        for (var i = 0; i < starCount; i++)
        {
            var img = StarsParent.Find("Image_Star" + i).gameObject;
            var anim = img.GetComponent<Animator>();
            anim.SetBool("Appear", true);

            var star = img.GetComponentInChildren<Image>();
            star.sprite = Assets.Scripts.KarmaResources.Load<Sprite>(Assets.Scripts.ResourceType.StarFilled);
        }
        Debug.Log("specName : " + specName + " starCount : " + starCount);
    }
}  
