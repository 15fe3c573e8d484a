/*
 * Shows a classroom parameter on a slider, passing the percentage to the slider unscaled, so the
 * slider's range must match it.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class ClassroomParamSliderController : ClassroomParamUIController
{
    [SerializeField] private Slider slider;

    protected override void UpdateUI(float valuePercentage)
    {
        base.UpdateUI(valuePercentage);
        slider.value = valuePercentage;
    }
}
