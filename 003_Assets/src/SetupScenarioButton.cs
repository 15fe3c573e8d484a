/*
 * Represents one scenario entry in the selection list. Init fills in the level number, a title
 * with score, the lock state and stars from a ScenarioInfo, and SetGameState later swaps in the
 * loaded scenario's name. Selection and hover recolour the first child's Button by editing a
 * cached ColorBlock and writing it back. LoadingState is kept, inverted, in the Animator's
 * "Loaded" bool and also toggles the loader image.
 */
using System;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Scripts;
using System.Globalization;


public class SetupScenarioButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool IsLockedLevel;
    public Text LevelText;
    public Image ScenarioIcon;
    public GameObject LockImage;
    public GameObject ScorePanel;
    public Text _title;
    private Animator _anim;
    /// <summary>
    /// Color for hover
    /// </summary>
    private Color _hoverColor = new Color32(0xFF, 0xC0, 0x29, 255);

    private GameObject _loaderImage;

    /// <summary>
    /// Color for highlight
    /// </summary>
    private Color _selectedColor = new Color32(0xFF, 0x98, 0x29, 255);
    private bool _isSelected;
    private Button _animButton;
    /// <summary>
    /// ColorBlock is a struct, so edits here only apply once assigned back to _animButton.colors.
    /// </summary>
    private ColorBlock _animButtonColorBlock;
    /// <summary>
    /// Restored as the highlight colour on pointer exit while the button is selected.
    /// </summary>
    private Color _currentColor;

    public GameState GameState { get; private set; }

    public int ScenarioId { get; private set; }
    public string ScenarioName { get; private set; }

    /// <summary>
    /// Reads and writes go through the Animator, so Init must have set _anim first.
    /// </summary>
    public bool LoadingState
    {
        get { return !_anim.GetBool("Loaded"); }
        set
        {
            _anim.SetBool("Loaded", !value);
            _loaderImage.SetActive(value);
        }
    }

    public virtual void Init(ScenarioInfo info, string scnName, int index)
    {
        _anim = GetComponent<Animator>();
        _loaderImage = transform.Find("anim/Loader").gameObject;
        // Starts in the loaded state with the loader hidden.
        LoadingState = false;

        ScenarioId = info.ScenarioId;
        ScenarioName = scnName;

        LevelText.text = index.ToString();
        if (_title == null)
        {
            _title = transform.Find("anim/Title").GetComponent<Text>();
        }
        // The title is the upper-cased name, a newline, then the score followed by "/100".
        _title.text = info.Name.ToUpper(new CultureInfo(Localizer.Instance.GetCurrentLanguageStringCode(), false)) + System.Environment.NewLine + KarmaUtils.GetScore(info).ToString()+ "/100";
		_animButton = gameObject.transform.GetChild (0).GetComponent<Button> ();
        _animButtonColorBlock = _animButton.colors;
        // _animButton must be set before this, because CheckUnlocked changes its interactable
        // flag.
        CheckUnlocked(info);
        CheckStarRating(info);
    }

    public void SetGameState(GameState gs)
    {
        _title.text = gs.Scenario.ReadableName.ToUpper(new CultureInfo(Localizer.Instance.GetCurrentLanguageStringCode(), false));
        ScenarioName = gs.Scenario.Name;
        GameState = gs;
    }

    public void SetScenarioPlayed(int playedState)
    {
        _anim.SetInteger("Played", playedState);
    }

    /// <summary>
    /// Maps -1 to not started, 1 to solved, 2 to time expired, and any other value to USLGDIFF.
    /// </summary>
    private StringId StateToString(int playedState)
    {
        switch (playedState)
        {
            case -1:
                return StringId.NOTSTARTED;
            case 1:
                return StringId.SOLVED;
            case 2:
                return StringId.TIMEEXPIRED;
            default:
                return StringId.USLGDIFF;
        }
    }

    public void Select()
    {
        // Locked buttons never take the selected colour.
        if (IsLockedLevel) return;
        _animButtonColorBlock.normalColor = _selectedColor;
        _animButtonColorBlock.highlightedColor = _selectedColor;
        _animButton.colors = _animButtonColorBlock;
        _currentColor = _selectedColor;
        _isSelected = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Pointer events can arrive before Init has cached the button.
        if (_animButton == null || IsLockedLevel)
            return;

        if (_isSelected)
		{
			_animButtonColorBlock.highlightedColor = _selectedColor;
			_animButton.colors = _animButtonColorBlock;
		}
        else
		{
			_animButtonColorBlock.highlightedColor = _hoverColor;
			_animButton.colors = _animButtonColorBlock;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (_animButton == null || IsLockedLevel)
            return;

        if (_isSelected)
		{
			_animButtonColorBlock.highlightedColor = _currentColor;
			_animButton.colors = _animButtonColorBlock;
		}
        else
		{
			// An unselected button goes back to white when the pointer leaves.
			_animButtonColorBlock.highlightedColor = Color.white;
			_animButton.colors = _animButtonColorBlock;
        }
    }

    public void Deselect()
    {
        if (IsLockedLevel)
            return;

        _animButtonColorBlock.normalColor = Color.white;
        _animButton.colors = _animButtonColorBlock;
        _currentColor = Color.white;
        _isSelected = false;
    }


    /// <summary>
    /// Locked when the scenario's Level exceeds the player's level; the icon path uses Level + 1,
    /// so Level 2 loads icon "3".
    /// </summary>
    void CheckUnlocked(ScenarioInfo scenarioInfo)
    {
        int playerLevel = KarmaUtils.GetLevel();
        bool isLocked = scenarioInfo.Level > playerLevel;
        IsLockedLevel = isLocked;
        _animButton.interactable = !isLocked;
        LockImage.SetActive(false);
        ScenarioIcon.sprite =
            Resources.Load<Sprite>(!IsLockedLevel
            ? @"Textures\ScenarioIcons\Mobile\" + (scenarioInfo.Level + 1)
            : @"Textures\ScenarioIcons\Mobile\" + (scenarioInfo.Level + 1));
    }

    void CheckStarRating(ScenarioInfo scenarioInfo)
    {
        // One star per full 30 points: 65 gives 2, 29 gives 0, and 100 gives 3.
        int stars = (int)(KarmaUtils.GetScore(scenarioInfo) / 30);
        Transform currentStarPanel = ScorePanel.transform;
        var starPath = @"Textures\UITextures\ReportPage\Star_ReportPage";
        Sprite starSprite = Resources.Load<Sprite>(starPath);
        if (starSprite != null && currentStarPanel != null && stars > 0)
        {
            for (int i = 0; i < stars; i++)
            {
                // Stars beyond the panel's child count are ignored.
                if (i < currentStarPanel.childCount)
                    currentStarPanel.GetChild(i).GetComponent<Image>().sprite = starSprite;

            }
        }
    }

    /// <summary>
    /// Disabling resets the normal colour to white without changing _isSelected.
    /// </summary>
    public void OnDisable()
    {
        _currentColor = Color.white;
        if (_animButton != null)
        {
            _animButtonColorBlock.normalColor = _currentColor;
            _animButton.colors = _animButtonColorBlock;
        }
    }
}
