/*
 * Shows a classroom parameter as a filled image, converting the percentage to a 0–1 fill amount:
 * 75 becomes 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class ClassroomParamSpriteFillController : ClassroomParamUIController
{
    [SerializeField] private Image fillImage;

    protected override void UpdateUI(float valuePercentage)
    {
        base.UpdateUI(valuePercentage);
        fillImage.fillAmount = valuePercentage * 0.01f;
    }
}
