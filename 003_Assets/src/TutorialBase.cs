using System;
using System.Collections;
using Assets.Scripts;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Base class for all classroom-tutorials
/// </summary>
public abstract class TutorialBase
{
    protected enum ArrowDirection
    {
        Left,
        Up,
        Right,
        Down
    }

    /// <summary>
    /// Each state is a coroutine. The tutorial moves to the next state once that coroutine
    /// finishes.
    /// </summary>
    protected delegate IEnumerator StateHolder();

    /// <summary>
    /// Every tutorial prefab path ends with this suffix, so only the mobile variants are ever
    /// loaded.
    /// </summary>
    private const string MobilePostfix = "Mobile";

    public abstract StringId Title { get; }
    public abstract StringId Description { get; }
    protected RectTransform arrow { get; set; }
    protected Transform arrowReferencePoint { get; set; }

    /// <summary>
    /// True if the tutorial-panel is visible, false if the tutorial-panel is hidden.
    /// In the case where the tutorial-panel is not yet instantiated, the return value will be true.
    /// </summary>
    protected bool TutorialPanelVisible => !tutorialPanel || tutorialPanel.gameObject.activeSelf;

    /// <summary>
    /// True if the arrow is visible, false if the arrow is hidden.
    /// In the case where the arrow is not yet instantiated, the return value will be true.
    /// </summary>
    protected bool ArrowVisible => !arrow || arrow.gameObject.activeSelf;

    /// <summary>
    /// Which camera is used when showing 2D pointers in 3D space
    /// </summary>
    protected virtual Camera ArrowReferencePointCamera => Camera.main;

    /// <summary>
    /// Button that fires whenever user wants to skip the tutroial.
    /// Deafult implementation is a mobile Skip-button
    /// </summary>
    protected Button SkipButton { get; set; }

    private bool isExecuting;
    private Canvas tutorialCanvas;
    private InformationPanel tutorialPanel;
    private int currentState;
    private StateHolder[] cachedStates;
    private IEnumerator update;
    private IEnumerator stateUpdate;

    protected abstract StateHolder[] States { get; }

    // The scene searches the tutorials call as a MonoBehaviour would.
    protected static T FindObjectOfType<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static T[] FindObjectsOfType<T>() where T : Object => Object.FindObjectsOfType<T>();

    /// <summary>
    /// Start the tutorial
    /// </summary>
    public void Start()
    {
        // Repeated Start calls while running do nothing, so the coroutines are never started
        // twice.
        if (!isExecuting)
        {
            isExecuting = true;

            InterLevelData.ActiveTutorial = this;

            //Create the Tutorial Canvas with its components
            if (!tutorialCanvas)
            {
                // The canvas is created only once per instance and kept across scene loads, until
                // Stop destroys it.
                tutorialCanvas = new GameObject(
                    "TutorialCanvas",
                    typeof(RectTransform),
                    typeof(Canvas),
                    typeof(CanvasScaler),
                    typeof(GraphicRaycaster)).GetComponent<Canvas>();

                //Set up some default values for the Tutorial Canvas
                tutorialCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                // A high sorting order keeps the tutorial overlay drawn above the other
                // screen-space canvases.
                tutorialCanvas.sortingOrder = 2017;

                //Set up some default values for the camvas scaler
                CanvasScaler scaler = tutorialCanvas.GetComponent<CanvasScaler>();
                scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                scaler.referenceResolution = new Vector2(800, 600);
                // With a match of 1, the layout scales with screen height against the 800x600
                // reference.
                scaler.matchWidthOrHeight = 1f;

                //Load the skip button and instantiate it on the Tutorial Canvas
                FetchSkipButton();
                // This replaces the loaded prefab reference with the live instance, which the
                // listener and visibility calls below then act on.
                SkipButton = Object.Instantiate(SkipButton, tutorialCanvas.transform, false);
                //Assign the trigger to happen if the skipButton has been clicked
                SkipButton.onClick.AddListener(SkipTutorial);
                SkipButton.gameObject.SetActive(true);
                Object.DontDestroyOnLoad(tutorialCanvas.gameObject);
            }

            currentState = -1; //-1 so first call to Proceed() will set correct starting state (0)
            // The States array is read once here. ChangeState matches delegates against this copy
            // by equality.
            cachedStates = States;
            Proceed();

            update = Update();
            stateUpdate = StateUpdate();

            CoroutineStarter.StartCoroutine(update);
            CoroutineStarter.StartCoroutine(stateUpdate);
        }
    }

    private IEnumerator Update()
    {
        while (true)
        {
            yield return null;

            //Update arrow for every frame
            UpdateArrowPosition();
        }
    }

    private IEnumerator StateUpdate()
    {
        yield return null; //Wait one frame before starting
        while (true)
        {
            // Waits until the current state's coroutine finishes. A state that never ends stalls
            // the tutorial on that state.
            yield return cachedStates[currentState]();
            //If the yield statement stopped because we reached something we wait for never
            //occur, the tutorial will freeze
            Proceed();

            // The one-frame pause keeps the next state from reacting to the same frame's input or
            // condition that ended the last one.
            yield return null; //Necessary to change wait-condition 1:a
        }
    }

    /// <summary>
    /// Stop current tutorial execution and destroy any persistent Tutorial UI.
    /// </summary>
    public virtual void Stop()
    {
        if (isExecuting)
        {
            isExecuting = false;

            InterLevelData.ActiveTutorial = null;

            // Both coroutines must stop before the canvas goes, or Update would keep moving an
            // arrow that has been destroyed.
            CoroutineStarter.StopCoroutine(update);
            CoroutineStarter.StopCoroutine(stateUpdate);

            // Destroying the canvas removes the panel, arrow and skip button with it. The field is
            // not cleared, so a later Start on the same instance reuses this destroyed canvas.
            Object.Destroy(tutorialCanvas.gameObject);
        }
    }

    private void Proceed()
    {
        // Running past the last state ends the tutorial. For example, with 3 states, the call that
        // moves currentState to 3 calls Stop.
        if (++currentState >= cachedStates.Length)
        {
            Stop();
        }
    }

    protected void ChangeState(StateHolder newState)
    {
        int i = Array.IndexOf(cachedStates, newState);
        if (i >= 0)
        {
            // One less than the target index, because StateUpdate's next Proceed adds one. The
            // switch takes effect only when the current state's coroutine ends.
            currentState = i - 1;
        }
        else
        {
            Debug.LogWarning("State is not defined in States array, ignoring ChangeState!");
        }
    }

    /// <summary>
    /// Show a generic panel with a title, description and button.
    /// Panel is prefabricated in the tutorial-base, add more abilities
    /// by modifying the prefab in the editor.
    /// </summary>
    /// <param name="normalizedScreenPos">Position on the screen, 0,0 lower left; 1,1 upper right</param>
    /// <param name="title">Title of the panel</param>
    /// <param name="description">Description of the panel</param>
    /// <param name="buttonText">Text on the on button of the panel</param>
    protected void ShowTutorialPanel(Vector2 normalizedScreenPos, string title, string description, string buttonText)
    {
        if (!tutorialPanel)
        {
            //Create the Tutorial panel and parent it on the tutorialCanvas
            string p = "Prefabs/UIPrefabs/InformationPanel" + MobilePostfix;
            tutorialPanel = Object.Instantiate(
                Resources.Load<InformationPanel>(p),
                tutorialCanvas.transform,
                false
            );
            
            // Drawn last so the panel sits above the arrow and the skip button.
            tutorialPanel.transform.SetAsLastSibling();
        }

        //Set up the panel position and scale;
        tutorialPanel.RectTransform.anchorMin = normalizedScreenPos;
        tutorialPanel.RectTransform.anchorMax = normalizedScreenPos;
        // Anchors meet at one point, so a zero offset puts the panel's pivot exactly at the
        // normalized screen position.
        tutorialPanel.RectTransform.anchoredPosition = Vector2.zero;
        tutorialPanel.gameObject.SetActive(true);

        //Set up the content of the panel
        tutorialPanel.SetContent(title, description, buttonText, null);
        // The layout is rebuilt at once so the size reflects the new text before it is clamped to
        // the parent bounds.
        LayoutRebuilder.ForceRebuildLayoutImmediate(tutorialPanel.RectTransform);

        KarmaUtils.RestrictWithinParentBounds(tutorialPanel.RectTransform);
    }

    /// <summary>
    /// Show an arrow, pointing from reference point in direction set by aggregated World or Screen position.
    /// Will always show the arrow when called, will have no effect if already visible.
    /// </summary>
    /// <param name="referencePoint">Point that the arrow should be pointing from</param>
    /// If the reference point has a different camera than the rest of the UI,
    /// a new through the ArrowReferencePointCamera property.
    /// <param name="direction">Arrow direction</param>
    protected void ShowArrow(Transform referencePoint, ArrowDirection direction)
    {
        //Create a fixed arrow, pointing from reference point and fixed direction
        if (!arrow)
        {
            string p = "Prefabs/UIPrefabs/TutorialArrow" + MobilePostfix;
            arrow = Object.Instantiate(
                Resources.Load<RectTransform>(p),
                tutorialCanvas.transform,
                false
            );

            // Drawn first so the arrow stays behind the panel.
            arrow.SetAsFirstSibling();
        }

        arrowReferencePoint = referencePoint;
        arrow.gameObject.SetActive(true);

        if (direction == ArrowDirection.Left)
        {
            // Rotation is measured from the prefab's rightward orientation: Right is 0, Up 90,
            // Left 180 and Down 270 degrees.
            arrow.localEulerAngles = new Vector3(0, 0, 180);
        }
        else if (direction == ArrowDirection.Up)
        {
            arrow.localEulerAngles = new Vector3(0, 0, 90);
        }
        else if (direction == ArrowDirection.Right)
        {
            arrow.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            arrow.localEulerAngles = new Vector3(0, 0, 270);
        }

        // The arrow is placed at once, so it does not appear at a stale position until the next
        // frame.
        UpdateArrowPosition();

    }

    /// <summary>
    /// Hide the panel, but do not destroy it
    /// </summary>
    protected void HideTutorialPanel()
    {
        if (tutorialPanel)
        {
            tutorialPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hide the arrow, but do not destroy it
    /// </summary>
    protected void HideArrow()
    {
        if (arrow)
        {
            arrow.gameObject.SetActive(false);
        }

        // Clearing the reference point means UpdateArrowPosition needs the arrow shown again with
        // a new point before it moves it.
        arrowReferencePoint = null;
    }

    /// <summary>
    /// Position the top right corner of the provided RectTransform to edge of the
    /// provided bounds-transform, putting it just outside the bounds.
    /// </summary>
    /// <param name="rectTransform">RectTransform to position</param>
    /// <param name="bounds">Bounds-transform to reference</param>
    /// <param name="edge">Edge of the bounds-transform to position at</param>
    protected void PositionRectTransformAtUIEdge(RectTransform rectTransform, Transform bounds, ArrowDirection edge)
    {
        // The rect is reparented keeping its local values, then anchored at the middle of the
        // chosen edge of bounds.
        rectTransform.SetParent(bounds, false);

        if (edge == ArrowDirection.Left)
        {
            rectTransform.anchorMin = new Vector2(0f, 0.5f);
            rectTransform.anchorMax = new Vector2(0f, 0.5f);
        }
        else if (edge == ArrowDirection.Up)
        {
            rectTransform.anchorMin = new Vector2(0.5f, 1f);
            rectTransform.anchorMax = new Vector2(0.5f, 1f);
        }
        else if (edge == ArrowDirection.Right)
        {
            rectTransform.anchorMin = new Vector2(1f, 0.5f);
            rectTransform.anchorMax = new Vector2(1f, 0.5f);
        }
        else
        {
            rectTransform.anchorMin = new Vector2(0.5f, 0f);
            rectTransform.anchorMax = new Vector2(0.5f, 0f);
        }

        rectTransform.anchoredPosition = new Vector2(0f, 0f);
    }

    /// <summary>
    /// This method is called from Update for every frame.
    /// You may override this in its entirety but try not to
    /// do any heavy computing.
    /// </summary>
    protected virtual void UpdateArrowPosition()
    {
        if (arrow != null && arrow.gameObject.activeSelf)
        {
            // The reference point's world position is projected to screen pixels, which places the
            // arrow directly on a screen-space overlay canvas.
            arrow.position = RectTransformUtility.WorldToScreenPoint(
                ArrowReferencePointCamera,
                arrowReferencePoint.position
                );
        }
    }

    /// <summary>
    /// Helper method to load a mobile Skip-button.
    /// </summary>
    private void FetchSkipButton()
    {
        string p = "Prefabs/UIPrefabs/Buttons/SkipTutorialButton" + MobilePostfix;
        SkipButton = Resources.Load<Button>(p);
    }

    /// <summary>
    /// Does nothing by default. Subclasses decide what skipping means.
    /// </summary>
    protected virtual void SkipTutorial()
    {
    }
}
