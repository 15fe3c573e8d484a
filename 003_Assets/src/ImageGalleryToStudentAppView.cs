/*
 * Student-facing version of the tablet gallery: it shows the folder list when _currentView is -1,
 * and otherwise the items of one folder. Folders with no content are left out, and folders named
 * Pictures or Documents show localized titles. Draw subscribes to the view model's back and home
 * events and renders. GoBack leaves an open folder or quits the app.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;

using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;

using UnityEngine;
using UnityEngine.UI;

using GadgetApplication = Assets.Scripts.Managers.TabletApps.GadgetApplication;

public class ImageGalleryToStudentAppView : AppView {
    public ImageGalleryToStudentAppView() { }

    private int _currentView = -1;
    private Transform _imageHolder;
    private ImageGalleryToStudentApp _viewModel;

    public void Awake() {
        _imageHolder = transform.Find("Wrapper/ImageStudentHolder");
    }

    public override void Draw(GadgetApplication peek) {
        // Must be an ImageGalleryToStudentApp, or the cast gives null and the subscription throws.
        // The go-home handler is added again on every draw.
        _viewModel = peek as ImageGalleryToStudentApp;
        _viewModel.OnGoBackApplication -= this.GoBack;
        _viewModel.OnGoBackApplication += this.GoBack;
        _viewModel.OnGoHomeApplication += (s, e) => _currentView = -1;
        Redraw();
        base.Draw(peek);
    }

    /// <summary>
    /// From an open folder, GoBack returns to the list and redraws. From the list, it quits the app
    /// through the view model.
    /// </summary>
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
        ClearChildren("Wrapper/ImageStudentHolder");
        if (_currentView == -1) {
            // Converted to an array so i stays the real folder index even when empty folders are
            // skipped. For example, if folder 1 is empty, the icons are folders 0 and 2, and
            // clicking the second icon opens index 2.
            GadgetButton[] folderButtons = _viewModel.GetFolderButtons().ToArray();
            for (int i = 0; i < folderButtons.Length; i++) {
                int tempValue = i;
                // Content is fetched here only to test emptiness, and fetched again when the
                // folder is opened.
                IEnumerable<GadgetButton> folderContent = _viewModel.GetFolderContent(tempValue);
                if (folderContent.Any()) {
                    GameObject imageButton = Instantiate(KarmaResources.Load<GameObject>(PrefabType.TabletFolderIcon));
                    // The test uses the raw button name. Any other name is shown as is.
                    if (folderButtons[i].Name == "Pictures") {
                        imageButton.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.ImportantPictures);
                    }
                    else if (folderButtons[i].Name == "Documents") {
                        imageButton.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.ImportantMaterials);
                    }
                    else {
                        imageButton.GetComponentInChildren<Text>().text = folderButtons[i].Name;
                    }

                    // Unlike the other gallery view, folder icons here are not renamed and get no
                    // arrow slot.
                    imageButton.transform.SetParent(_imageHolder, false);
                    imageButton.GetComponent<Button>().onClick.AddListener(() => {
                                                                               _currentView = tempValue;
                                                                               Redraw();
                                                                           });
                }
            }
        }
        else {
            // Items keep their prefab object name and get no arrow slot.
            IEnumerable<GadgetButton> folderContent = _viewModel.GetFolderContent(_currentView);
            foreach (GadgetButton currentContent in folderContent) {
                GameObject imageTemplate = Instantiate(KarmaResources.Load<GameObject>(PrefabType.TabletTabletIcon));
                imageTemplate.GetComponentInChildren<Image>().sprite = KarmaResources.Load<Sprite>(PrefabType.TabletImage);
                // The image's size delta is set to zero here, where the other gallery uses 53x53.
                imageTemplate.GetComponentInChildren<Image>().rectTransform.sizeDelta = Vector2.zero;
                imageTemplate.GetComponentInChildren<Text>().text = currentContent.Name;
                imageTemplate.transform.SetParent(_imageHolder, false);
                // Held in a local so the click invokes the action captured at build time.
                var action = currentContent.Action;
                imageTemplate.GetComponent<Button>().onClick.AddListener(() => action());
            }
        }
    }
}
