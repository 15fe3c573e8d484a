/*
 * Shows an image gallery on the tablet as either a list of folders or the contents of one folder,
 * chosen by _currentView. Draw takes the app's view model, subscribes to its back and home events,
 * and renders. Clicking a folder stores its index and redraws. Clicking an item runs that item's
 * action. GoBack returns from a folder to the list, or quits the app when the list is already
 * showing.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;
using UnityEngine;
using UnityEngine.UI;
using GadgetApplication = Assets.Scripts.Managers.TabletApps.GadgetApplication;

public class ImageGalleryAppView : AppView {
    public ImageGalleryAppView() { }

    /// <summary>
    /// -1 means the folder list. Any other value is the index of the open folder in
    /// GetFolderButtons order, and that index is passed to GetFolderContent.
    /// </summary>
    private int _currentView = -1;
    private Transform _imageHolder;
    private ImageGalleryApp _viewModel;

    public void Awake() {
        // Redraw parents new icons to this holder, so Awake must run before the first Draw.
        _imageHolder = transform.Find("Wrapper/ImageHolder");
    }

    public override void Draw(GadgetApplication peek) {
        // The peek must be an ImageGalleryApp, or the cast yields null and the next line throws.
        // Handlers are removed before being added, so repeated draws keep one of each.
        _viewModel = peek as ImageGalleryApp;
        _viewModel.OnGoBackApplication -= this.GoBack;
        _viewModel.OnGoBackApplication += this.GoBack;
        _viewModel.OnGoHomeApplication -= this.ResetView;
        _viewModel.OnGoHomeApplication += this.ResetView;
        Redraw();
        base.Draw(peek);
    }

    /// <summary>
    /// Only resets the index and does not redraw, so the folder list appears on the next Redraw.
    /// </summary>
    private void ResetView(object sender, EventArgs e) {
        _currentView = -1;
    }

    private void GoBack(object sender, EventArgs e) {
        if (_currentView != -1) {
            _currentView = -1;
            Redraw();
        }
        else {
            _viewModel.ForceQuit();
        }
    }

    public override void Redraw() {
        // Unity defers Destroy to the end of the frame, so the old icons are still children while
        // the new ones are added.
        ClearChildren("Wrapper/ImageHolder");
        if (_currentView == -1) {
            IEnumerable<GadgetButton> folderButtons = _viewModel.GetFolderButtons();
            int currentButton = 0;
            foreach (GadgetButton button in folderButtons) {
                // The lambda captures this per-iteration copy. currentButton is declared outside
                // the loop, so capturing it would give every button the final count.
                int tempValue = currentButton;
                GameObject imageButton = Instantiate(KarmaResources.Load<GameObject>(PrefabType.TabletFolderIcon));
                imageButton.name = button.Name;
                imageButton.GetComponentInChildren<Text>().text = button.Name;
                imageButton.transform.SetParent(_imageHolder, false);
                imageButton.GetComponent<Button>().onClick.AddListener(() => {
                                                                           _currentView = tempValue;
                                                                           Redraw();
                                                                       });
                currentButton++;

                // Each icon, folder or item, gets an empty arrow slot child.
                this.AddArrowSlot(imageButton.transform);
            }
        }
        else {
            IEnumerable<GadgetButton> folderContent = _viewModel.GetFolderContent(_currentView);
            foreach (GadgetButton currentContent in folderContent) {
                GameObject imageTemplate = Instantiate(KarmaResources.Load<GameObject>(PrefabType.TabletTabletIcon));
                imageTemplate.name = currentContent.Name;
                imageTemplate.GetComponentInChildren<Image>().sprite = KarmaResources.Load<Sprite>(PrefabType.TabletImage);
                imageTemplate.GetComponentInChildren<Image>().rectTransform.sizeDelta = new Vector2(53f, 53f);
                imageTemplate.GetComponentInChildren<Text>().text = currentContent.Name;
                imageTemplate.transform.SetParent(_imageHolder, false);
                // Held in a local so the click invokes the action captured when the icon was
                // built.
                var action = currentContent.Action;
                imageTemplate.GetComponent<Button>().onClick.AddListener(() => action());
                this.AddArrowSlot(imageTemplate.transform);
            }
        }
    }

    /// <summary>
    /// Adds an empty 50x50 RectTransform named ArrowSlot, placed 80 units below the parent's pivot
    /// with no rotation.
    /// </summary>
    private void AddArrowSlot(Transform parent) {
        GameObject slot = new GameObject();
        slot.name = "ArrowSlot";
        RectTransform t = slot.AddComponent<RectTransform>();
        slot.transform.SetParent(parent, false);
        t.sizeDelta = new Vector2(50, 50);
        t.localPosition = new Vector3(0, -80, 0);
        t.localEulerAngles = new Vector3(0, 0, 0);
    }
}
