/*
 * Shows the tablet home screen as pages of up to ten app icons, with left and right arrows to
 * change page. Draw moves the back-button subscription to the new app, computes the page count,
 * and redraws. Redraw builds only the current page's icons, gives the three known app names a
 * localized label and icon, and links each icon to its button's action. Back returns to the first
 * page, or quits when already on it.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

using UnityEngine.UI;

public class TabletOperatingSystemView : AppView
{
    private Transform _appHolder;
    private TabletOperatingSystemApp _viewModel;

    private GameObject _leftButton;
    private GameObject _rightButton;

    private int _pageCount;
    private int _currentPage;
    /// <summary>
    /// Icons per page; it sets both the slice Redraw shows and the page count.
    /// </summary>
    private const int AppPerPage = 10;

    public void Awake()
    {
        _appHolder = transform.Find("TabletOsAppHolder");
        _leftButton = transform.Find("LeftButton").gameObject;
        _leftButton.GetComponent<Button>().onClick.AddListener(() => { MovePage(-1); });
        _rightButton = transform.Find("RightButton").gameObject;
        _rightButton.GetComponent<Button>().onClick.AddListener(() => { MovePage(1); });
        _currentPage = 0;
    }

    private void MovePage(int p)
    {
        // The target page must fall in the same range _pageCount uses: with 25 buttons, 25/10 + 1
        // = 3 pages, so only pages 0 to 2 are accepted.
        int temp = _currentPage + p;
        if (temp >= 0 && temp < _viewModel.Buttons.Count/AppPerPage+1)
        {
            _currentPage += p;
            Redraw();
        }
    }

    private void GoBack(object sender, EventArgs e)
    {
        if (_currentPage != 0)
        {
            _currentPage = 0;
            Redraw();
        }
        else
        {
            _viewModel.ForceQuit();
        }
    }

    public override void Draw(GadgetApplication peek)
    {
        // The null check skips the unsubscribe on the first Draw, when no app is bound yet.
        if (_viewModel != null) _viewModel.OnGoBackApplication -= GoBack;
        _viewModel = peek as TabletOperatingSystemApp;
        // The previous subscription is removed first, so each Draw leaves a single handler.
        _viewModel.OnGoBackApplication += GoBack;
        _pageCount = _viewModel.Buttons.Count / AppPerPage + 1;
        Redraw();

        base.Draw(peek);
    }

    public override void Redraw()
    {
        ClearChildren("TabletOsAppHolder");

        // Page 2 of 25 buttons runs i from 20 to min(30, 25) = 25, so the last page shows only the
        // remaining five icons.
        for (int i = _currentPage*AppPerPage; i < Math.Min(_currentPage*AppPerPage + AppPerPage, _viewModel.Buttons.Count); i++)
        {
            var button =
                Instantiate(
                    KarmaResources.Load<GameObject>(PrefabType.TabletTabletIcon)
                );

            button.name = _viewModel.Buttons[i].Name;
            var text = button.GetComponentInChildren<Text>();
            // Other button names keep the prefab's default text and image.
            switch (_viewModel.Buttons[i].Name)
            {
                case "Student Gallery":
                    text.text = Localizer.Instance.GetString(StringId.StudentGallery);
                    button.GetComponentInChildren<Image>().sprite =
                        KarmaResources.Load<Sprite>(ResourceType.TabletFileBrowser);
                    break;
                case "Documents Gallery":
                    text.text = Localizer.Instance.GetString(StringId.DocumentsGallery);
                    button.GetComponentInChildren<Image>().sprite =
                        KarmaResources.Load<Sprite>(ResourceType.TabletFileBrowser);
                    break;
                case "Student Tablets":
                    text.text = Localizer.Instance.GetString(StringId.StudentTablets);
                    button.GetComponentInChildren<Image>().sprite =
                        KarmaResources.Load<Sprite>(ResourceType.TabletStudentTablets);
                    break;
            }

            button.transform.SetParent(_appHolder, false);
            // The action is copied into a local so each listener's closure calls its own button's
            // action.
            var action = _viewModel.Buttons[i].Action;
            button.GetComponent<Button>().onClick.AddListener(() => { action(); });

            AddArrowSlot(button.transform);
        }

        // Arrows are shown only when a page exists in that direction, so MovePage is reached only
        // through a visible arrow.
        _leftButton.SetActive(_currentPage > 0);
        _rightButton.SetActive(_currentPage + 1 < _pageCount);
    }

    /// <summary>
    /// Adds an empty 50x50 RectTransform child named "ArrowSlot" 60 units below the icon's pivot;
    /// SetParent with false keeps these local values as set.
    /// </summary>
    private void AddArrowSlot(Transform parent)
    {
        GameObject arrowSlot = new GameObject();
        arrowSlot.name = "ArrowSlot";
        RectTransform rt = arrowSlot.AddComponent<RectTransform>();
        arrowSlot.transform.SetParent(parent, false);
        rt.sizeDelta = new Vector2(50, 50);
        rt.localPosition = new Vector3(0, -60, 0);
        rt.localEulerAngles = new Vector3(0, 0, 0);
    }
}
