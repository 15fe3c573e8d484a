/*
 * One evaluation statement row with Agree, Undecided and Disagree toggles that behave as exclusive
 * choices. They may also all be off. Start clears the toggles and wires each one to switch the
 * other two off when it turns on. IsChecked reports whether any toggle is on. GetResult pairs the
 * statement text with the chosen label.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvalBulletEntryView : MonoBehaviour
{
    [SerializeField] private LayoutElement _layoutElement;
    [SerializeField] private Text _bulletText;
    [SerializeField] private Toggle _toggleAgree;
    [SerializeField] private Toggle _toggleUndecided;
    [SerializeField] private Toggle _toggleDisagree;
    
    public bool IsChecked => _toggleAgree.isOn || _toggleUndecided.isOn || _toggleDisagree.isOn;

    private void Start()
    {
        _toggleAgree.isOn = false;
        _toggleUndecided.isOn = false;
        _toggleDisagree.isOn = false;
        
        _toggleAgree.onValueChanged.AddListener((val) =>
        {
            // Turning a toggle off leaves the others alone, so a row can end up with none
            // selected.
            if (!val) return;
            _toggleUndecided.isOn = false;
            _toggleDisagree.isOn = false;
        });
        _toggleUndecided.onValueChanged.AddListener((val) =>
        {
            if (!val) return;
            _toggleAgree.isOn = false;
            _toggleDisagree.isOn = false;
        });
        _toggleDisagree.onValueChanged.AddListener((val) =>
        {
            if (!val) return;
            _toggleAgree.isOn = false;
            _toggleUndecided.isOn = false;
        });
    }

    public void SetText(string txt)
    {
        _bulletText.text = txt;
        // Copies the text's current rect height into the layout element, so the row is sized to
        // its text.
        _layoutElement.preferredHeight = _bulletText.rectTransform.rect.height;
    }

    public ScenarioManagerLibrary.CommonNamespace.Tuple<string,string> GetResult()
    {
        // Stays empty when no toggle is on.
        var result = string.Empty;
        if (_toggleAgree.isOn) result = "Agree";
        else if (_toggleUndecided.isOn) result = "Undecided";
        else if (_toggleDisagree.isOn) result = "Disagree";
        
        return new ScenarioManagerLibrary.CommonNamespace.Tuple<string, string>(_bulletText.text, result);
    }
}
