/*
 * Places and fills a tutorial popup. Awake caches child parts by fixed names and hides the arrow.
 * SetText anchors the popup to a normalized rectangle, fills the body and localized title, and
 * binds the OK action. HighlightPoint moves the arrow onto a target's ArrowSlot child.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialView : UIElement {
    private Text _text, _title;
    private Button _okButton;
    private Transform _arrow;
    private Transform _visuals;
    private Transform _background;
    private RectTransform _thisTransform;
    private Transform _backgroundLayoutGroup;
    private readonly List<Transform> _arrowSlots = new List<Transform>();

    private void Awake() {
        _thisTransform = transform as RectTransform;
        _visuals = transform.Find("Visuals");
        _background = _visuals.Find("background");
        _title = _background.Find("Text_TutorialTitle").GetComponent<Text>();
        _backgroundLayoutGroup = _background.Find("VerticalLayout");
        _text = _backgroundLayoutGroup.transform.Find("Text_TutorialText").GetComponent<Text>();
        _okButton = _backgroundLayoutGroup.transform.Find("ButtonContainer").Find("OK").GetComponent<Button>();
        _arrow = transform.Find("Arrow");
        _arrow.gameObject.SetActive(false);
        foreach (Transform item in transform) {
            if (item.name.StartsWith("ArrowSlot")) {
                _arrowSlots.Add(item);
            }
        }
    }

    public void HighlightPoint(GameObject uiElement) {
        // The arrow shows for any non-null target, even one without an ArrowSlot child; it then
        // stays wherever it was last placed.
        _arrow.gameObject.SetActive(uiElement != null);
        if (uiElement != null && uiElement.transform.Find("ArrowSlot") != null) {
            var slot = uiElement.transform.Find("ArrowSlot");
            // Reparenting and zeroing the local position and rotation put the arrow exactly on the
            // slot, oriented as the slot is.
            _arrow.transform.SetParent(slot);
            _arrow.localPosition = Vector3.zero;
            _arrow.localEulerAngles = Vector3.zero;
        }
    }

    public void SetText(TutorialRect rect, string text, System.Action onClickAction, bool showOk, string title) {
        // The anchors come from the rect, and the offsets are zeroed so the popup fills exactly
        // that fraction of its parent.
        _thisTransform.anchorMax = new Vector2(rect.anchMaxX, rect.anchMaxY);
        _thisTransform.anchorMin = new Vector2(rect.anchMinX, rect.anchMinY);
        // Hides or shows the OK button's container, not just the button.
        _okButton.transform.parent.gameObject.SetActive(showOk);
        _thisTransform.offsetMin = Vector2.zero;
        _thisTransform.offsetMax = Vector2.zero;
        // With exactly one "|Android|" marker, only the part after it is shown, so "Click
        // here|Android|Tap here" shows "Tap here"; text with no marker or with several markers is
        // shown whole.
        var splitted = text.Split(new[] { "|Android|" }, System.StringSplitOptions.None);
        if (splitted.Length == 2) {
            _text.text = splitted.Last();
        }
        else {
            _text.text = text;
        }

        if (!string.IsNullOrEmpty(title)) {
            // A non-empty title must be a StringId member name, or Enum.Parse throws; a null or
            // empty title is shown as given.
            StringId stringId = (StringId)System.Enum.Parse(typeof(StringId), title);
            title = Localizer.Instance.GetString(stringId);
        }
        _title.text = title;

        // Only the action of the latest call runs on OK clicks.
        _okButton.onClick.RemoveAllListeners();
        if (onClickAction != null) {
            _okButton.onClick.AddListener(() => { onClickAction(); });
        }
    }
}
