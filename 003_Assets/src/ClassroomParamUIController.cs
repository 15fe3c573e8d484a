/*
 * Base for widgets that show a classroom parameter as a percentage with a red, yellow or green
 * state. Setting Value redraws only when the value changes, by calling the virtual UpdateUI, which
 * subclasses extend to drive a slider or a fill image. Awake chooses the three state icons from
 * IconName, while the background and foreground sprite arrays come from the inspector in the same
 * three-entry order.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using Assets.Scripts.Managers;

// ReSharper disable once CheckNamespace
public abstract class ClassroomParamUIController : MonoBehaviour
{
    [SerializeField] private string IconName;

    [SerializeField] private Image icon;

    [SerializeField] private Image background;

    [SerializeField] private Image foreground;

    [SerializeField] private Sprite[] backgroundSprites;

    [SerializeField] private Sprite[] foregroundSprites;

    /// <summary>
    /// Starts at this fixed number, so the first assignment of any other value, such as 0, runs
    /// UpdateUI.
    /// </summary>
    private float m_value = -9.167842e+07f;

    private Sprite[] _iconSprites;

    public float Value
    {
        get { return m_value; }
        set
        {
            // The comparison is exact, so assigning the same value again skips the redraw.
            if (m_value == value) return;
            m_value = value;
            UpdateUI(m_value);
        }
    }

    private void Awake()
    {
        // Icons are ordered red, yellow, green to match indices 0 to 2 in UpdateUI. Any other
        // IconName leaves _iconSprites null.
        if (IconName == "Concentration")
        {
            _iconSprites = new Sprite[] {
                    KarmaResources.Load<Sprite>(ResourceType.ConcentrationIconRed),
                    KarmaResources.Load<Sprite>(ResourceType.ConcentrationIconYellow),
                    KarmaResources.Load<Sprite>(ResourceType.ConcentrationIconGreen)};
        }
        else if (IconName == "Enjoyment")
        {
            _iconSprites = new Sprite[] {
                    KarmaResources.Load<Sprite>(ResourceType.EnjoymentIconRed),
                    KarmaResources.Load<Sprite>(ResourceType.EnjoymentIconYellow),
                    KarmaResources.Load<Sprite>(ResourceType.EnjoymentIconGreen)};
        }
        else if (IconName == "EyeContact")
        {
            _iconSprites = new Sprite[] {
                    KarmaResources.Load<Sprite>(ResourceType.EyeContactIconRed),
                    KarmaResources.Load<Sprite>(ResourceType.EyeContactIconYellow),
                    KarmaResources.Load<Sprite>(ResourceType.EyeContactIconGreen)};
        }
        else if (IconName == "Knowledge")
        {
            _iconSprites = new Sprite[] {
                    KarmaResources.Load<Sprite>(ResourceType.KnowledgeIconRed),
                    KarmaResources.Load<Sprite>(ResourceType.KnowledgeIconYellow),
                    KarmaResources.Load<Sprite>(ResourceType.KnowledgeIconGreen)};
        }
    }
    protected virtual void UpdateUI(float valuePercentage)
    {
        // Without icons no sprites change here, though subclasses still update their own element
        // after calling the base method.
        if (_iconSprites != null)
        {
            // Below 33 is red (index 0), 33 up to but not including 66 is yellow, and 66 or more
            // is green; for example, 50 selects index 1. Both sprite arrays need at least three
            // entries.
            if (valuePercentage < 33)
            {
                icon.sprite = _iconSprites[0];
                foreground.sprite = foregroundSprites[0];
                background.sprite = backgroundSprites[0];
            }
            else if (valuePercentage < 66)
            {
                icon.sprite = _iconSprites[1];
                foreground.sprite = foregroundSprites[1];
                background.sprite = backgroundSprites[1];
            }
            else
            {
                icon.sprite = _iconSprites[2];
                foreground.sprite = foregroundSprites[2];
                background.sprite = backgroundSprites[2];
            }
        }
    }
}
