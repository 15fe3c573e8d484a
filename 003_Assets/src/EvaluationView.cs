/*
 * Evaluation form. It builds one EvalBulletEntryView row for each localized statement key and lets
 * the user pick a star rating by hovering over and clicking the children of _starsParent. Send
 * raises SendEvalClicked with the star count and a dictionary that maps each statement's shown
 * text to its choice, plus a "Notes" entry. Sending works only when every row is answered and a
 * star has been clicked; otherwise the error text is shown instead. Star sprites are loaded
 * through KarmaResources on each hover or exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EvaluationView : UIElement
{
    [SerializeField] private Text _headerLaber;
    [SerializeField] private Transform _bulletsParent;
    [SerializeField] private Button _sendButton;
    [SerializeField] private InputField _notesInputField;
    [SerializeField] private Text _agreeLabel;
    [SerializeField] private Text _undecidedLabel;
    [SerializeField] private Text _disagreeLabel;
    [SerializeField] private Text _starCountLabel;
    [SerializeField] private Transform _starsParent;
    [SerializeField] private Text _notesText;
    [SerializeField] private Text _errorText;
    
    /// <summary>
    /// -1 means no star chosen yet. Only a star click changes it.
    /// </summary>
    private int _starCount = -1;
    /// <summary>
    /// Each name is parsed into a StringId case-insensitively. Enum.Parse throws ArgumentException
    /// if no member matches.
    /// </summary>
    private readonly string[] _bulletTexts =
    {
        "EvaluationText1",
        "EvaluationText2",
        "EvaluationText3",
        "EvaluationText4",
        "EvaluationText5",
        "EvaluationText6",
        "EvaluationText7",
        "EvaluationText8",
        "EvaluationText9",
        "EvaluationText10",
        "EvaluationText11",
        "EvaluationText12",
        "EvaluationText13",
        "EvaluationText14"
    };

    private readonly List<EvalBulletEntryView> _bulletEntries = new List<EvalBulletEntryView>();

    public event OnSendEvalClicked SendEvalClicked;
    
    void Awake()
    {
        Type = PanelTypes.Evaluation;
    }

    // Use this for initialization
    void Start () 
	{

		_headerLaber.text = Localizer.Instance.GetString(StringId.Evaluation);
		
	    _agreeLabel.text = Localizer.Instance.GetString(StringId.Agree);
	    _disagreeLabel.text = Localizer.Instance.GetString(StringId.Disagree);
	    _undecidedLabel.text = Localizer.Instance.GetString(StringId.Undecided);
	    _sendButton.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.Send);
	    _notesText.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.Notes);
	    _errorText.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.MarkEvaluation);
	    _errorText.enabled = false;
        
        foreach (var text in _bulletTexts)
        {
            GameObject _t = Instantiate(KarmaResources.Load<GameObject>(PrefabType.SpecEvalBulletEntry));
            EvalBulletEntryView _tView = _t.GetComponent<EvalBulletEntryView>();
            // SetParent keeps the world transform by default, so the scale is reset to one after
            // parenting.
            _tView.transform.SetParent(_bulletsParent); _tView.transform.localScale = Vector3.one;
            _tView.SetText(Localizer.Instance.GetString((StringId)Enum.Parse(typeof(StringId), text, true)));
            _bulletEntries.Add(_tView);
        }
        
        _sendButton.onClick.AddListener(() =>
        {
            // Every row, 14 in all, must have a choice, and a star must have been clicked.
            if (_bulletEntries.FindAll(b => b.IsChecked).Count == _bulletTexts.Length && _starCount > -1)
            {
                var finalList = _bulletEntries.Select(x => x.GetResult()).ToList();
                finalList.Add(new ScenarioManagerLibrary.CommonNamespace.Tuple<string, string>("Notes", _notesInputField.text));

                // Keys are the statements' displayed texts. ToDictionary throws if two texts are
                // equal or if one equals "Notes".
                var allResultsDict = finalList.ToDictionary(tuple => tuple.Item1, tuple => tuple.Item2);
                SendEvalClicked?.Invoke(allResultsDict, _starCount);
                _errorText.enabled = false;
            }
            else
            {
                _errorText.enabled = true;
            }

        });
        
        _starCountLabel.text = Localizer.Instance.GetString(StringId.StarCount);
        for (int i = 0; i < _starsParent.childCount; i++)
        {
            // The lambdas get a per-iteration copy of i, because the for-loop variable is shared
            // across iterations.
            int backup = i;
            Transform t = _starsParent.GetChild(i);
            // On hover, all stars are emptied, then children 0 to backup are filled. Hovering
            // index 2 fills three.
            EventTrigger.Entry r1 = new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter };
            r1.callback.AddListener((eventData) =>
            {
                for (int j = 0; j < _starsParent.childCount; j++)
                {
                    Transform child = _starsParent.GetChild(j);
                    child.GetComponent<Image>().sprite = KarmaResources.Load<Sprite>(ResourceType.StarEmpty);
                }
                for (int j = 0; j < backup + 1; j++)
                {
                    Transform child = _starsParent.GetChild(j);
                    child.GetComponent<Image>().sprite = KarmaResources.Load<Sprite>(ResourceType.StarFilled);
                }
            });
            EventTrigger.Entry r2 = new EventTrigger.Entry { eventID = EventTriggerType.PointerExit };
            r2.callback.AddListener((eventData) =>
            {
                // On exit, the display returns to the clicked count. If nothing has been clicked
                // yet, the hover preview stays.
                if (_starCount == -1) return;
                for (int j = 0; j < _starsParent.childCount; j++)
                {
                    Transform child = _starsParent.GetChild(j);
                    child.GetComponent<Image>().sprite = KarmaResources.Load<Sprite>(ResourceType.StarEmpty);
                }
                for (int j = 0; j < _starCount; j++)
                {
                    Transform child = _starsParent.GetChild(j);
                    child.GetComponent<Image>().sprite = KarmaResources.Load<Sprite>(ResourceType.StarFilled);
                }
            });
            EventTrigger.Entry r3 = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
            r3.callback.AddListener((eventData) =>
            {
                // The count is read from the text after the star's last '_', so a name ending in
                // "_4" gives 4. Convert throws FormatException if that part is not numeric.
                _starCount = Convert.ToInt32(t.name.Split('_').Last());
            });

            // Each star child must already have an EventTrigger. These entries are appended to its
            // existing triggers.
            t.GetComponent<EventTrigger>().triggers.AddRange(new List<EventTrigger.Entry>() { r1, r2, r3 });
        }
	}
}
