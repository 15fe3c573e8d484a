/*
 * Builds a scrollable list of student names and sizes the list so a scrollbar can slide it.
 * SetStudents adds one button per avatar, computes the height hidden below the mask, and sets the
 * scrollbar's handle size. SlideEntryList moves the holder from its first-frame position by the
 * scrollbar fraction of that hidden height.
 */
using System.Collections.Generic;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class StudentBiosView : Assets.Scripts.UI.UIElement
{
	GameObject _textLabel;
	GameObject _studentEntryPrefab;
	Transform _studentEntryHolder;
	Transform _studentListScrollbar;

	/// <summary>
	/// Height of the entry list that lies outside the mask, in the units used by SlideEntryList.
	/// </summary>
	float _entryListInvisibleHeight;
	bool _originRegistered;
	/// <summary>
	/// Recorded on the first Update. Before that it is the zero vector, so an earlier
	/// SlideEntryList positions from the origin.
	/// </summary>
	Vector3 _originalPosition;

	List<Assets.Scripts.StudentAvatar> _studentAvatars;
	List<GameObject> _studentEntries;

	void Awake()
	{
		_textLabel = transform.Find("Text_StudentBios_Label").gameObject;
		_studentEntryPrefab = Assets.Scripts.KarmaResources.Load<GameObject>(Assets.Scripts.PrefabType.StudentBioEntry);
		_studentEntryHolder = transform.Find("StudentList/StudentNamesMask/StudentNamesHolder");
		_studentListScrollbar = transform.Find("StudentList/Scrollbar");

		_studentAvatars = new List<Assets.Scripts.StudentAvatar>();
		_studentEntries = new List<GameObject>();

		Type = PanelTypes.StudentBios;

		SetLabel(Localizer.Instance.GetString(StringId.TEXT_STUDENTBIOS_LABEL));
    }

	void SetLabel(string newText)
	{
		_textLabel.GetComponent<Text>().text = newText;
	}

	/// <summary>
	/// Clicking an entry only logs that student's name.
	/// </summary>
	void SelectStudent(int i)
	{
        Debug.Log(_studentAvatars[i].Student.Name);
    }

	public void SetStudents(List<Assets.Scripts.StudentAvatar> studentAvatars)
	{
		_studentAvatars = studentAvatars;

		int i = 0;

		foreach (Assets.Scripts.StudentAvatar element in studentAvatars)
		{
		    // Copies the counter so each button's closure keeps its own index instead of the final
		    // value of i.
		    int _i = i;
			GameObject newStudentEntry = GameObject.Instantiate(_studentEntryPrefab);
			newStudentEntry.transform.SetParent(_studentEntryHolder, false);
			newStudentEntry.GetComponentInChildren<Text>().text = element.Student.Name;
			newStudentEntry.GetComponent<Button>().onClick.AddListener(() => SelectStudent(_i));
			_studentEntries.Add(newStudentEntry);
			i++;
		}

		VerticalLayoutGroup _VLG = _studentEntryHolder.GetComponent<VerticalLayoutGroup>();
		float _maskHeight = transform.Find("StudentList/StudentNamesMask").GetComponent<RectTransform>().rect.height;
		// The row height is the larger of the mask height divided by 10 in integer steps and the
		// first LayoutElement's minHeight in this view. Example: mask 300, minHeight 25, padding
		// 5+5 and 20 students give max(30, 25) × 20 + 10 = 610, with 310 hidden.
		float _entryListHeight = _VLG.padding.top + _VLG.padding.bottom + studentAvatars.Count * Mathf.Max((int)_maskHeight / 10, GetComponentInChildren<LayoutElement>().minHeight);
		_entryListInvisibleHeight = _entryListHeight - _maskHeight;

		Scrollbar _scrollbar = _studentListScrollbar.GetComponent<Scrollbar>();
		// With those numbers the handle is 300/610, about 0.49 of the track.
		_scrollbar.size = _maskHeight / _entryListHeight;

		_studentEntryHolder.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		// Stretches the holder downward by the hidden height so all entries fit inside it.
		_studentEntryHolder.GetComponent<RectTransform>().offsetMin = Vector2.up * -_entryListInvisibleHeight;
	}

	public void SlideEntryList(float scrollbarPos)
	{
		// A scrollbar position of 0 keeps the origin; 1 raises the list by the full hidden height,
		// showing its last entries.
		_studentEntryHolder.transform.position = _originalPosition + (scrollbarPos * _entryListInvisibleHeight * Vector3.up);
	}

	void Update()
	{
		if (!_originRegistered)
		{
			_originalPosition = _studentEntryHolder.transform.position;
			_originRegistered = true;
		}
	}
}
