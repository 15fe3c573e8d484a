/*
 * Pooled speech bubble that shows text and a fill image. While a PercentageFunc is set, Update
 * polls it each frame to drive the fill. CloseElement clears both so a reused instance starts
 * empty.
 */
using System;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using UnityEngine.UI;

public class SpeechView : PoolableUIElement<SpeechView>
{
    [UnityEngine.SerializeField] Text speechText;

    public string Text
    {
        get { return speechText.text; }
        set { speechText.text = value; }
    }

    [UnityEngine.SerializeField] UnityEngine.UI.Image _percentage;
    public Func<float> PercentageFunc { get; set; }

    void Awake()
    {
        // Marked as a non-window element with the Speech panel type.
        IsWindow = false;
        Type = PanelTypes.Speech;
    }

    public override void ShowElement()
    {
        base.ShowElement();
    }

    public override void CloseElement()
    {
        base.CloseElement();

        // Dropping the delegate stops Update from polling a stale source after the bubble returns
        // to the pool.
        PercentageFunc = null;
        _percentage.fillAmount = 0f;
    }

    public  void Update()
    {
        // The fill is updated only while both the image and a delegate are present; otherwise it
        // keeps its last value.
        if (_percentage != null && PercentageFunc != null)
        {
            _percentage.fillAmount = PercentageFunc();
        }
    }
}
