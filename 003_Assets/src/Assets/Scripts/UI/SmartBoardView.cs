/*
 * Presents a smart board's applications with a custom cursor that follows the mouse while the
 * pointer is over the board. Show subscribes to the assigned SmartBoard once per board instance
 * and then redraws. After that, property changes redraw every child AppView, quit requests destroy
 * the closed app's view, and tutorial requests animate the cursor to a named object before running
 * a callback. During that animation _tutorialMode stops Update from moving the cursor to the
 * mouse.
 */
using Assets.Scripts.Managers;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class SmartBoardView : UIElement
    {
        /// <summary>
        /// Assigned from outside. Show compares it with _subscribedBoard so the same board is not
        /// subscribed twice.
        /// </summary>
        public SmartBoard _board;

        private bool _tutorialMode;

        [SerializeField]
        private GameObject _cursor;

        [SerializeField]
        private GameObject _appHolder;

        private bool _isOnBoard;

        private SmartBoard _subscribedBoard;

        private void Awake()
        {
            Type = PanelTypes.SmartBoard;

            IsWindow = true;
            _tutorialMode = false;
        }

        protected void AddTutorialCursorMove(string objectName, System.Action callback)
        {
            // A request made while the cursor is already being animated is ignored, and its
            // callback never runs.
            if (_tutorialMode == false)
            {
                StartCoroutine(MoveCursor(objectName, callback));
            }
        }

        private IEnumerator MoveCursor(string objectName, System.Action callback)
        {
            Transform container;
            // Polls each frame until the operating-system app view exists under the app holder, so
            // the target can be looked up only after the board has built it.
            do
            {
                container = transform.Find("SmartBoardAppHolder/SmartBoardOperatingSystemApp");
                yield return null;
            } while (container == null);

            var pos = Vector2.zero;
            var corners = new Vector3[4];

            // The target centre is the mean of its four world corners. For corners at x 0 and 100
            // and y 0 and 50, the centre is (50, 25).
            GameObject.Find(objectName).GetComponent<RectTransform>().GetWorldCorners(corners);

            foreach (var corner in corners)
            {
                pos += (Vector2)corner;
            }

            pos /= 4;

            yield return new WaitForSeconds(1);

            var speed = 3.0f;

            _tutorialMode = true;
            var cursorTransform = _cursor.GetComponent<RectTransform>();
            var temp = cursorTransform.position;
            float dist = Vector2.Distance(cursorTransform.position, pos);
            // Lerp with t = speed / dist moves the cursor a fixed 3 units per frame. Once less
            // than 3 units remain, t reaches 1, the cursor lands on the target and the loop ends.
            while (dist > 1.0f)
            {
                temp = Vector3.Lerp(temp, pos, speed * (1.0f / dist));
                cursorTransform.position = temp;
                dist = Vector2.Distance(temp, pos);
                yield return null;
            }

            yield return new WaitForSeconds(1);
            _tutorialMode = false;
            // Tutorial mode is cleared before the callback so the cursor resumes following the
            // mouse.
            callback();
        }


        public override void ShowElement()
        {
            base.ShowElement();
            Show();
        }

        public void OnEnter()
        {
            _cursor.SetActive(true);
            _isOnBoard = true;
            Cursor.visible = false;
        }

        public void OnLeave()
        {
            _cursor.SetActive(false);
            Cursor.visible = true;
            _isOnBoard = false;
        }

        public void Show()
        {
            if (_subscribedBoard != _board)
            {
                _subscribedBoard = _board;
                _board.PropertyChanged += Redraw;
                _board.OnTutorialCursorMove += AddTutorialCursorMove;

                // The event's Parameters are treated as the closing app's BoardAppView, and its
                // whole game object is destroyed.
                _board.OnQuitApplication += (s, e) => Destroy((e.Parameters as BoardAppView).gameObject);
            }

            // Called with null arguments, which Redraw does not use.
            Redraw(null, null);
        }

        private void Redraw(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            InitializeCursor();

            foreach (var appView in GetComponentsInChildren<AppView>())
            {
                appView.Redraw();
            }
        }
        
        private void InitializeCursor()
        {
            var cursorMaterial = _cursor.GetComponent<RectTransform>();
            cursorMaterial.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25);
            cursorMaterial.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 25);
            // A top-left pivot puts the corner of the cursor image on the mouse position set in
            // Update.
            cursorMaterial.pivot = new Vector2(0, 1);
            cursorMaterial.SetAsLastSibling();
            CreateCursorMask();
        }

        public override void CloseElement()
        {
            base.CloseElement();
            // Closing the panel also restores the system cursor and hides the custom one.
            OnLeave();
        }

        private void CreateCursorMask()
        {
        }

        private void Update()
        {

            // Runs every frame, so the KarmaCursor mode stays in step with _isOnBoard.
            KarmaCursor.Set(_isOnBoard ? KarmaCursorMode.Default : KarmaCursorMode.Hidden);
            if (_cursor != null && _tutorialMode == false)
            {
                var temp = Input.mousePosition;
                temp.z = -100;
                _cursor.transform.position = temp;
            }
        }
    }
}
