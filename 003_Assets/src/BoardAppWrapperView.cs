/*
 * A window frame around a smart-board application. Awake wires the close button to ForceQuit on
 * the app that Draw stores, and Draw redraws and activates the window. MouseDown and Drag move the
 * window with the mouse while the pointer stays inside the parent rect cached in Start. Focus and
 * MoveInHierarchy change the sibling order, which decides what draws on top. SetHeader maps two
 * application names to localized titles.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.Managers.BoardApps;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Mid.Tablet;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BoardAppWrapperView : Assets.Scripts.UI.Mid.Tablet.BoardAppView {

    private SmartBoardApplication _app;
    private RectTransform _osRect;
	private Transform _closeButton;
    private Vector3 _mouseDown;


	public BoardAppWrapperView() {
	}

    public void Awake() {
		_closeButton = transform.Find("BoardApplicationWindow/WindowAppTopBar/TopBarRightSide/WindowAppCloseButton");
	    _closeButton.GetComponent<Button>().onClick.AddListener(delegate {
		    // _app is read when the button is clicked, so a click before Draw has run finds it
		    // null.
		    _app.ForceQuit(this);
	    });
    }

    void Start() {
        _osRect = (RectTransform)transform.parent;
    }

    public override void Draw(Assets.Scripts.Managers.TabletApps.GadgetApplication peek)
    {
        _app = (SmartBoardApplication) peek;
        Redraw();
        base.Draw(peek);
    }

    public void MouseDown() {
        _mouseDown = Input.mousePosition;
    }

    public void Drag() {
        // The window moves by the mouse delta since the last recorded position. Outside the
        // parent, neither the position nor _mouseDown changes, so the movement accumulated
        // meanwhile is applied on return.
        Vector3 newPos = transform.position + Input.mousePosition - _mouseDown;
        if (RectTransformUtility.RectangleContainsScreenPoint(_osRect, Input.mousePosition)) {
            transform.position = newPos;
            _mouseDown = Input.mousePosition;
        }

    }

    public void Focus() {
        transform.SetAsLastSibling();
        // The window ends second to last: with five children it goes to index 4, then to 3.
        MoveInHierarchy(-1);

    }

    public void MoveInHierarchy(int delta) {
        int current = transform.GetSiblingIndex();
        transform.SetSiblingIndex(current + delta);

    }

    public void SetHeader(string applicationName) {
        Transform header =
            transform.Find("BoardApplicationWindow/WindowAppTopBar/TopBarLeftSide/WindowAppHeader");
        string headerText = applicationName;
        // Names other than these two are shown unchanged.
        switch (applicationName) {
            case "FileBrowserApp":
                headerText = Localizer.Instance.GetString(StringId.App_FileBrowser);
            break;
            case "DrawingApp":
                headerText = Localizer.Instance.GetString(StringId.App_Blackboard);
            break;
        }

        header.GetComponent<Text>().text = headerText;
    }
}
