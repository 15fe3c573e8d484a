/*
 * Slides a feedback panel that shows a result title, five star sprites and a colored background,
 * then slides it back. GiveFeedback checks the count and starts the ShowPopUp coroutine. ShowPopUp
 * sets the title by the count's sign, the background color and the stars. It then moves the panel
 * left one fixed step per frame for about its width, waits, and moves it back. Awake works out
 * that step size from the current frame time and caches the star images.
 */
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DealingFeedbackView : UIElement
{
    public GameObject TitleObject;
    public GameObject StarsContainer;
    public List<GameObject> StarList;
    public Sprite StarEmpty;
    public Sprite StarFilled;

    private float _panelWidth;
    private float _unitMoveValue;
    private Text _titleLabel;
    private RectTransform _rectTransform;
    private List<Image> _starImages;

    [SerializeField] private Image _backGround;
    public float TotalMoveDuration = 1.0f;

    private void Awake()
    {
        _rectTransform = transform.GetComponent<RectTransform>();
        _titleLabel = TitleObject.GetComponent<Text>();

        _rectTransform.anchoredPosition = Vector2.zero;
        _panelWidth = _rectTransform.sizeDelta.x;
        // Example: width 400, duration 1 and a frame time of 0.02 give 16 units per frame, about
        // 25 frames each way. That is about half the duration per direction at that frame rate.
        _unitMoveValue = Time.deltaTime * _panelWidth * 2 / TotalMoveDuration;

        InitializeStarImagesList();
    }

    private void InitializeStarImagesList()
    {
        // With no StarList entries, _starImages is left unset.
        if (StarList == null || StarList.Count == 0) return;
        _starImages = new List<Image>();
        foreach (var go in StarList)
        {
            _starImages.Add(go.GetComponent<Image>());
        }
    }

    public void GiveFeedback(int starCount)
    {
        // Accepts -1 to 5: -1 selects the missing-role title, 0 the fail title and positive counts
        // the success title.
        if (starCount < -1 || starCount > 5)
        {
            Debug.LogError("Invalid Star Count! Star Count Must Be Between 1 & 5!");
            return;
        }
        StartCoroutine(ShowPopUp(starCount));
    }

    private IEnumerator ShowPopUp(int starCount)
    {
        _rectTransform.anchoredPosition = Vector2.zero;
        
        _titleLabel.text = Localizer.Instance.GetString(starCount > 0 ? StringId.Success : starCount == 0 ? StringId.Fail : StringId.MissingRole);
        SetBackgroundColor(starCount);
        // Needs at least five star images. Star i is filled when i ≤ starCount, so 3 fills the
        // first three, and 0 or -1 leaves all of them empty.
        for (int i = 1; i <= 5; i++)
        {
            _starImages[i - 1].sprite = i <= starCount ? StarFilled : StarEmpty;
        }

        // The slide stops once x reaches -width + step. With width 400 and step 16, that is after
        // 24 steps, at -384.
        float _targetPos = _panelWidth * -1 + _unitMoveValue;
        while (_rectTransform.anchoredPosition.x > _targetPos)
        {
            _rectTransform.anchoredPosition -= Vector2.right * _unitMoveValue;
            yield return null;
        }

        yield return new WaitForSeconds(1.05f);

        while (_rectTransform.anchoredPosition.x < 0)
        {
            _rectTransform.anchoredPosition += Vector2.right * _unitMoveValue;
            yield return null;
        }
        
        // Snaps back to exactly zero to remove any overshoot from the last step.
        _rectTransform.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Picks one fixed color for -1, another for 0 and a third for any positive count.
    /// </summary>
    private void SetBackgroundColor(int starCount)
    {
        if (starCount == -1)
        {
            _backGround.color = new Color32(060, 060, 060, 255);
            return;
        }
        
        if (starCount == 0)
        {
           _backGround.color = new Color32(234, 033, 039, 255);
           return; 
        }

        _backGround.color = new Color32(001, 105, 056, 255);
    }

}
