/*
 * Shows one preview tile per student in a scrollable grid, built from the view model's
 * StudentBehaviour map. Draw binds the app and its back and home events, then calls Redraw. Redraw
 * sizes the grid and scrollbar from the mask's width and height, then builds each tile and chooses
 * its picture from that student's executables. Scroll moves the grid relative to the position
 * Redraw recorded, so Draw (through Redraw) must run before scrolling. The first time the scroll
 * value falls below 0.03, it tells the app to check all students.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;
using UnityEngine;
using UnityEngine.UI;

public class StudentTabletsView : AppView
{
    /// <summary>
    /// Assigned only in Draw; Redraw, GoBack and Scroll all read it, so Draw must run first.
    /// </summary>
    private StudentTabletsApp _viewModel;

    /// <summary>
    /// -1 is the state in which GoBack quits the app rather than resetting the view and redrawing.
    /// </summary>
    private int _currentView = -1;

    private Transform _maskWrapper;
    private Transform _imageHolder;
    private Transform _scrollBar;

    /// <summary>
    /// Only Scroll sets this, and nothing resets it, so CheckAllStudents runs at most once per view
    /// instance.
    /// </summary>
    private bool _checked;

    public List<Sprite> misbehaviorImages;
    public Sprite outOfBatteryImage;
    public Sprite normalImage;

    private int _rowCount;
    private int _minHeight, _maskHeight, _maskWidth, _deltaHeight;
    private Vector3 _imageHolderOrigin;

    public void Awake()
    {
        _maskWrapper = transform.Find("Wrapper");
        _imageHolder = transform.Find("Wrapper/ImageHolder");
        _scrollBar = transform.Find("ImageGalleryScrollbar");
    }

    public override void Draw(GadgetApplication peek)
    {
        _viewModel = peek as StudentTabletsApp;
        // The go-home handler is added again on every draw.
        _viewModel.OnGoBackApplication -= GoBack;
        _viewModel.OnGoBackApplication += GoBack;
        _viewModel.OnGoHomeApplication += (s, e) => { _currentView = -1; };
        Redraw();
        base.Draw(peek);
    }

    private void GoBack(object sender, EventArgs e)
    {
        if (_currentView != -1)
        {
            _currentView = -1;
            Redraw();
        }
        else
        {
            _viewModel.ForceQuit();
        }
    }

    public override void Redraw()
    {
        ClearChildren("Wrapper/ImageHolder");
        var studentBehaviour = _viewModel.StudentBehaviour;

        var imageGL = _imageHolder.GetComponent<GridLayoutGroup>();

        _maskWidth = (int) _maskWrapper.GetComponent<RectTransform>().rect.width;
        _maskHeight = (int) _maskWrapper.GetComponent<RectTransform>().rect.height;

        // Rows are rounded up, so a partly filled last row still counts: 5 students with a
        // constraint of 2 columns give ceil(2.5) = 3 rows.
        _rowCount = Mathf.CeilToInt((float) studentBehaviour.Count / imageGL.constraintCount);

        // Cell size and spacing scale with the mask width, so the grid keeps its proportions at
        // any width; a 460-wide mask gives 182x130 cells with 26 spacing on both axes.
        imageGL.cellSize = new Vector2(0.39565215f * _maskWidth, 0.2826087f * _maskWidth);
        imageGL.spacing = new Vector2(0.056521736f * _maskWidth, 0.056521736f * _maskWidth);
        // Continuing the example, 3 rows take 3 * (130 + 26) = 468 units of height.
        _minHeight = (int) (_rowCount * (imageGL.cellSize.y + imageGL.spacing.y));

        // This is how far the content overflows the mask; with a 300-high mask it is 468 - 300 =
        // 168, and Scroll moves the holder by a fraction of this value.
        _deltaHeight = _minHeight - _maskHeight;

        _imageHolder.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        // Stretches the holder's bottom edge down by the overflow, so its height becomes the full
        // content height rather than the mask height.
        _imageHolder.GetComponent<RectTransform>().offsetMin = Vector2.up * -_deltaHeight;
        _imageHolderOrigin = _imageHolder.transform.position;

        // The handle size is the visible fraction, e.g. 300 / 468 ≈ 0.64.
        _scrollBar.GetComponent<Scrollbar>().size = (float) _maskHeight / _minHeight;

        foreach (var student in studentBehaviour)
        {
            var tabletPreview =
                Instantiate(
                    KarmaResources.Load<GameObject>(PrefabType.TabletPreview)
                );

            var nameHolder = tabletPreview.transform.Find("Text").GetComponent<Text>();
            var contentImage = tabletPreview.transform.Find("Frame/Content").GetComponent<Image>();
            var frame = tabletPreview.transform.Find("Frame");

            nameHolder.text = student.Key.name;

            // Priority order: internet surfing wins over an empty battery, and the wallpaper is
            // used only when neither executable is present.
            if (student.Value.Any(c => c is IdleSurfOnInternetExecutable))
            {
                contentImage.sprite =
                    misbehaviorImages[(int) (UnityEngine.Random.value * misbehaviorImages.Count)];
            }
            else if (student.Value.Any(c => c is OutOfBatteryExecutable))
            {
                contentImage.sprite = outOfBatteryImage;
            }
            else
            {
                Sprite image = null;

                // Assumes the student is a StudentAvatar and scans every transform under the table
                // top; if several are named "WallPaper", the last one found supplies the sprite.
                foreach (var t in (student.Key as StudentAvatar).PersonalEnvironment.TableTop.GetComponentsInChildren<Transform>())
                {
                    if (t.name != "WallPaper")
                        continue;

                    image = (t.GetComponent<Renderer>().material.mainTexture as Texture2D).CreateSprite();
                }

                // If no wallpaper transform is found, the image stays null and the default sprite
                // is shown.
                contentImage.sprite = image ?? normalImage;
            }

            // The name label's height is a quarter of the cell height, measured from its anchors.
            nameHolder.GetComponent<RectTransform>().offsetMax =
                new Vector2(0, 0.25f * imageGL.cellSize.y);
            nameHolder.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);

            // Relative to its anchors, the frame is inset 4% of the cell on the right and top, 4%
            // on the left, and 25% at the bottom, which leaves the bottom quarter for the name.
            frame.GetComponent<RectTransform>().offsetMax =
                -0.04f * imageGL.cellSize;
            frame.GetComponent<RectTransform>().offsetMin = new Vector2(0.04f * imageGL.cellSize.x,
                0.25f * imageGL.cellSize.y);

            // SetParent keeps the world transform by default, which can alter the scale, so the
            // scale is set back to one afterwards.
            tabletPreview.transform.SetParent(_imageHolder.transform);
            tabletPreview.transform.localScale = Vector3.one;

            // Rebuilt after each added tile, so the grid's child positions are current when the
            // loop ends.
            LayoutRebuilder.ForceRebuildLayoutImmediate(imageGL.transform as RectTransform);
        }
    }

    public void Scroll(float position)
    {
        // Moves the holder by a fraction of the overflow height. The move is measured from the
        // position set in Redraw, so repeated calls do not accumulate.
        _imageHolder.transform.position = _imageHolderOrigin + position * _deltaHeight * Vector3.up;
        if (position < 0.03f && !_checked)
        {
            _checked = true;
            _viewModel.CheckAllStudents();
        }
    }
}
