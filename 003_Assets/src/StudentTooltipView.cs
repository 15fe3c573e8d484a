/*
 * Places and fills a tooltip for a student avatar. Show puts the tooltip just above the avatar's
 * eye-contact indicator on screen. It then pulls the tooltip back inside the screen edges and
 * inside four named border objects. Finally it fills in the name, the displayed action, three stat
 * bars with colours, and icons from the student's mind snapshot. Awake must run first to resolve
 * the borders, the sprite sets and the Image components.
 */
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

public class StudentTooltipView : UIElement {
    public Text Name;
    public Text State;
    public Transform Bar1;
    public Transform Bar2;
    public Transform Bar3;

    public Transform Icon1;
    public Transform Icon2;
    public Transform Icon3;

    public Image StudentIcon;

    /// <summary>
    /// Each array holds the red, yellow and green sprites in that order, indexed by the truncated
    /// value of stat / 35.
    /// </summary>
    private Sprite[] _conIcons;
    private Sprite[] _enjIcons;
    private Sprite[] _knoIcons;

    private Image _bar1Image;
    private Image _bar2Image;
    private Image _bar3Image;
    private Image _icon1Image;
    private Image _icon2Image;
    private Image _icon3Image;
    private RectTransform _rightBorderRectTransform;
    private RectTransform _leftBorderRectTransform;
    private RectTransform _topBorderRectTransform;
    private RectTransform _bottomBorderRectTransform;
    private RectTransform _canvasRectTransform;

    private void Awake() {
        // GameObject.Find searches the whole scene by name. These border objects must exist and be
        // active when Awake runs, or GetComponent is called on null.
        _rightBorderRectTransform = GameObject.Find("Border_Right").GetComponent<RectTransform>();
        _leftBorderRectTransform = GameObject.Find("Border_Left").GetComponent<RectTransform>();
        _topBorderRectTransform = GameObject.Find("Border_Top").GetComponent<RectTransform>();
        _bottomBorderRectTransform = GameObject.Find("Border_Bottom").GetComponent<RectTransform>();
        _conIcons = new[] {
            KarmaResources.Load<Sprite>(ResourceType.ConcentrationIconRed),
            KarmaResources.Load<Sprite>(ResourceType.ConcentrationIconYellow),
            KarmaResources.Load<Sprite>(ResourceType.ConcentrationIconGreen)
        };
        _enjIcons = new[] {
            KarmaResources.Load<Sprite>(ResourceType.EnjoymentIconRed),
            KarmaResources.Load<Sprite>(ResourceType.EnjoymentIconYellow),
            KarmaResources.Load<Sprite>(ResourceType.EnjoymentIconGreen)
        };
        _knoIcons = new[] {
            KarmaResources.Load<Sprite>(ResourceType.KnowledgeIconRed),
            KarmaResources.Load<Sprite>(ResourceType.KnowledgeIconYellow),
            KarmaResources.Load<Sprite>(ResourceType.KnowledgeIconGreen)
        };
        _bar1Image = Bar1.GetComponent<Image>();
        _bar2Image = Bar2.GetComponent<Image>();
        _bar3Image = Bar3.GetComponent<Image>();
        _icon1Image = Icon1.GetComponent<Image>();
        _icon2Image = Icon2.GetComponent<Image>();
        _icon3Image = Icon3.GetComponent<Image>();
    }

    public void Show(Assets.Scripts.StudentAvatar sa) {
        if (sa == null)
            return;
        // The canvas is found lazily on the first Show and then cached.
        if (_canvasRectTransform == null)
            _canvasRectTransform = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
        StudentIcon.sprite = KarmaUtils.GetIcon(sa.Student);
        RectTransform rt = (RectTransform)this.transform;
        // Tooltip size in screen pixels is sizeDelta times the canvas scale. For example, 200x100
        // at scale 1.5 gives 300x150.
        Vector2 size = rt.sizeDelta * this._canvasRectTransform.localScale.x;
        Vector3 position = Camera.main.WorldToScreenPoint(sa.EyeContactIndicator.transform.position) +
                                      new Vector3(0, 20, 0);
        float currentRight = position.x + size.x;
        float currentTop = position.y + size.y;
        // Shifts the tooltip left so its right edge sits 10 px inside the screen. For example,
        // with width 1920, x 1700 and size 300, the right edge is 2000, the shift is 2000 - 1920 +
        // 10 = 90, and x becomes 1610.
        if (currentRight >= Screen.width - 10) {
            position.x -= currentRight - Screen.width + 10;
        }
        // The top edge is handled the same way, with a 25 px margin.
        if (currentTop >= Screen.height - 25) {
            position.y -= currentTop - Screen.height + 25;
        }
        rt.position = position;

        // A second clamp against the border objects uses the unscaled rect width. The right check
        // moves the tooltip so its right edge lands on the right border. Because of the else, the
        // left check runs only when the right check did not.
        if (rt.position.x + rt.rect.width > _rightBorderRectTransform.position.x) {
            float diff = this.transform.position.x - _rightBorderRectTransform.position.x + rt.rect.width;
            rt.position -= Vector3.right * diff;
        } else if (rt.position.x < _leftBorderRectTransform.position.x) {
            float diff = _leftBorderRectTransform.position.x - this.transform.position.x;
            rt.position += Vector3.right * diff;
        }

        // The vertical clamp works the same way: the top border takes priority, and the bottom
        // border is checked only otherwise.
        if (rt.position.y + rt.rect.height > _topBorderRectTransform.position.y) {
            float diff = this.transform.position.y - _topBorderRectTransform.position.y + rt.rect.height;
            rt.position -= Vector3.up * diff;
        } else if (rt.position.y < _bottomBorderRectTransform.position.y) {
            float diff = _bottomBorderRectTransform.position.y - this.transform.position.y;
            rt.position += Vector3.up * diff;
        }

        Name.text = sa.Student.FullName;
        State.text = sa.DisplayedActionName;
        MindSnapshot mind = sa.Student.GetMindSnapshot();
        // Stats are treated as 0 to 100 and scale the bar width. For example, a concentration of
        // 40 gives an x scale of 0.4.
        Bar1.localScale = new Vector3(mind.Concentration / 100.0f, 1f, 1f);
        Bar2.localScale = new Vector3(mind.Enjoyment / 100.0f, 1f, 1f);
        Bar3.localScale = new Vector3(mind.Knowledge / 100.0f, 1f, 1f);
        _bar1Image.color = GetColor(mind.Concentration);
        _bar2Image.color = GetColor(mind.Enjoyment);
        _bar3Image.color = GetColor(mind.Knowledge);
        // Truncating stat / 35 picks the sprite. Below 35 gives red, 35 to below 70 gives yellow,
        // and 70 to below 105 gives green. For example, 50 gives index 1 (yellow).
        _icon1Image.sprite = _conIcons[(int)(mind.Concentration / 35)];
        _icon2Image.sprite = _enjIcons[(int)(mind.Enjoyment / 35)];
        _icon3Image.sprite = _knoIcons[(int)(mind.Knowledge / 35)];
    }

    /// <summary>
    /// At or below 33 is red, above 33 is yellow, and above 66 is green. These cut-offs differ from
    /// the /35 icon bands, so a value of 34 gets a yellow bar but a red icon.
    /// </summary>
    private Color GetColor(float val) {
        Color c = Color.red;
        if (val > 33) { c = Color.yellow; }
        if (val > 66) { c = Color.green; }
        return c;
    }
}
