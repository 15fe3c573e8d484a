/*
 * A card for one scenario environment. Initialize fills in the classroom name, a localized
 * student-count line and the cached icon. IsSelected uses a DOTween animation over half a second
 * to grow the info holder to the reference rect's size or shrink it to zero.
 */
using DG.Tweening;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioEnvironmentButton : MonoBehaviour
{
    public ScenarioEnvironment Environment { get; private set; }

    public RawImage Icon;
    public Text Name;
    public Text Description;

    public LayoutElement InfoHolder;
    public RectTransform InfoHolderReference;

    bool _isSelected;
    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            // The tween starts only on a real change, so repeated sets do not restart the
            // animation.
            if (_isSelected == value)
                return;
            _isSelected = value;
            InfoHolder.DOPreferredSize(_isSelected ? InfoHolderReference.sizeDelta : Vector2.zero, 0.5f);
        }
    }

    public void Initialize(ScenarioEnvironment environment)
    {
        // _isSelected starts as false, so on the first Initialize this does nothing. On reuse it
        // collapses a selected card.
        IsSelected = false;
        Environment = environment;
        Name.text = environment.Classroom.Name;
        Description.text = Localizer.Instance.GetString(StringId.ScenarioWith, environment.Classroom.Students.Count);

        Texture2D texture = KarmaUtils.CachedEnvironmentIcons[environment];
        // For example, a 200 by 100 icon gives a ratio of 2.
        float ratio = (float)texture.width / texture.height;
        Icon.texture = texture;
        Icon.GetComponent<AspectRatioFitter>().aspectRatio = ratio;

        // The forced rebuild updates the reference rect's size for the new texts before a later
        // selection reads its sizeDelta.
        LayoutRebuilder.ForceRebuildLayoutImmediate(InfoHolderReference);
	}
}
