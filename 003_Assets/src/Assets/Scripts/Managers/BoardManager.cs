/*
 * Builds and drives the smart board and blackboard panels. The constructor instantiates both
 * prefabs under the mid view, loads each board's base app, and subscribes to mission and action
 * events. Started actions open or close a board, launch a board app by its class name, or move the
 * tutorial cursor. CreateApplication builds each app from a prefab named after its type, routes
 * the app's fire and load requests back here, and puts smart board apps in a window.
 * ShowSmartBoard and ShowBlackBoard flag their board, so the matching texture coroutine captures
 * that panel for the classroom objects manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Managers.BoardApps;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using SmartBoard = Assets.Scripts.Managers.TabletApps.SmartBoard;

namespace Assets.Scripts.Managers
{
    public class BoardManager : IBoardManager
    {
        private readonly GameObject _smartBoardGO;
        private readonly GameObject _blackBoardGO;
        private readonly RectTransform _smartAppHolder;
        private readonly RectTransform _blackAppHolder;
        private readonly TeacherAvatar _teacherAvatar;
        private readonly Dictionary<int, NpcAvatar> _npcAvatars;
        /// <summary>
        /// Snapshot of the NPC avatars, taken once in the constructor; avatars added to the game
        /// state later are not in it. It is passed to the action factory for show-image actions.
        /// </summary>
        private readonly List<Avatar> _avatarsList;
        private readonly IActionFactory _actionFactory;
        private readonly IEventManager _eventManager;
        private readonly IInterfaceManager _interfaceManager;
        private readonly ClassroomObjectsManager _classroomObjectsManager;
        private readonly SmartBoard _smartBoard;
        private readonly BlackBoard _blackBoard;
        /// <summary>
        /// Set from the latest mission whose first required action is a drawing wait, and applied
        /// to each wrapped DrawingApp. It is never reset to null.
        /// </summary>
        private TeacherWaitForDrawing _drawing;
        /// <summary>
        /// The last teacher lecture action that started; FireEvent checks its image requirements.
        /// </summary>
        private TeacherLectureExecutable _currentTechActivity;
        /// <summary>
        /// Set when a board is shown and cleared after its capture, so each texture coroutine
        /// captures only once per show.
        /// </summary>
        private bool updateSmartBoardTexture = false;
        private bool updateBlackBoardTexture = false;

        public BoardManager()
        {
            // Spectators use a different UI prefab instance with a different canvas path; the
            // chosen path must exist in the scene.
            Transform parent = KarmaNetwork.IsSpectator ? GameObject.Find("SpecUIPrefab(Clone)").transform.Find("Canvas/MidView") : GameObject.Find("UIPrefab").transform.Find("NewCanvas/MidView");

            _smartBoardGO = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.SmartBoard));
            _smartBoardGO.transform.SetParent(parent);

            // SetParent keeps the world position by default, so the board is reset to its anchor
            // at unit scale.
            _smartBoardGO.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            _smartBoardGO.GetComponent<RectTransform>().localScale = Vector3.one;
            _smartBoardGO.name = "Panel_SmartBoard";

            _blackBoardGO = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.BlackBoard));
            _blackBoardGO.transform.SetParent(parent);

            _blackBoardGO.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            _blackBoardGO.GetComponent<RectTransform>().localScale = Vector3.one;
            _blackBoardGO.name = "Panel_BlackBoard";

            // Apps are placed under these child holders, and the texture captures measure them, so
            // the child names must match the prefabs.
            _smartAppHolder = (RectTransform)_smartBoardGO.transform.Find("SmartBoardAppHolder");
            _blackAppHolder = (RectTransform)_blackBoardGO.transform.Find("BlackBoardAppHolder");

            _teacherAvatar = InterLevelData.UnityGameState.TeacherAvatar;
            _npcAvatars = InterLevelData.UnityGameState.NpcAvatars;
            _avatarsList = _npcAvatars.Values.Cast<Avatar>().ToList();

            _actionFactory = KarmaManagers.ActionFactory;
            _eventManager = KarmaManagers.EventManager;
            _interfaceManager = KarmaManagers.InterfaceManager;

            _classroomObjectsManager = KarmaManagers.ClassroomObjectsManager;

            _smartBoard = new SmartBoard();
            // The operating system app is created with wrap false, so it fills the holder instead
            // of sitting in a window.
            _smartBoard.LoadApp((SmartBoardApplication)CreateApplication(typeof(SmartBoardOperatingSystemApp), null,
                false));
            _smartBoardGO.GetComponent<Assets.Scripts.UI.SmartBoardView>()._board = _smartBoard;
            // Seeded with the current screen textures so both properties hold a value before any
            // capture.
            SmartBoardTexture = _classroomObjectsManager.SmartBoardScreen;

            _blackBoard = new BlackBoard();
            _blackBoard.LoadApp((BlackBoardApplication)CreateApplication(typeof(BlackBoardApp), null, false));

            _blackBoardGO.GetComponent<BlackBoardView>()._board = _blackBoard;
            BlackBoardTexture = _classroomObjectsManager.BlackBoardScreen;

            _eventManager.MissionStarted += NewMissionStarted;
            _eventManager.OnStarted += OnActionStarted;

            // Both panels start closed and are opened through ShowSmartBoard, ShowBlackBoard or an
            // OpenBoard action.
            _interfaceManager.CloseWindow(PanelTypes.BlackBoard);
            _interfaceManager.CloseWindow(PanelTypes.SmartBoard);
        }

        public Texture2D SmartBoardTexture { get; set; }
        public Texture2D BlackBoardTexture { get; set; }
        
        /// <summary>
        /// The checks are separate ifs, so every started action is tested against each case.
        /// </summary>
        private void OnActionStarted(ActionStartedArgs args)
        {
            if (args.ExecutableAction is TeacherLectureExecutable)
            {
                _currentTechActivity = (TeacherLectureExecutable)args.ExecutableAction;
            }

            if (args.ExecutableAction is OpenBoardExecutable)
            {
                BoardType boardType = ((OpenBoard)args.ExecutableAction.Action).BoardType;

                // Any board type other than SmartBoard opens the blackboard.
                if (boardType == BoardType.SmartBoard) this.ShowSmartBoard();
                else this.ShowBlackBoard();
            }

            if (args.ExecutableAction is CloseBoardExecutable)
            {
                BoardType boardType = ((CloseBoard)args.ExecutableAction.Action).BoardType;

                if (boardType == BoardType.SmartBoard) this.CloseSmartBoard();
                else this.CloseBlackBoard();
            }

            if (args.ExecutableAction is RunBoardApplicationExecutable)
            {
                var runBoardApp = args.ExecutableAction.Action as RunBoardApplication;
                // The action gives a bare class name, which is trimmed and prefixed with the board
                // apps namespace; for example, " ImageViewerApp" becomes
                // Assets.Scripts.Managers.BoardApps.ImageViewerApp.
                string appName = "Assets.Scripts.Managers.BoardApps." + runBoardApp.ApplicationName.Trim();
                // Given no assembly, Type.GetType searches only the calling assembly and mscorlib,
                // and returns null when nothing matches.
                Type targetApplication = Type.GetType(appName);
                // A null type fails inside CreateApplication. That failure, and any other
                // exception thrown while creating or loading the app, ends in the log below
                // instead of propagating.
                try
                {
                    _smartBoard.LoadApp((SmartBoardApplication)this.CreateApplication(targetApplication, null));
                }
                catch (Exception)
                {
                    Debug.LogError("No application found with the given name:" + appName);
                }
            }

            if (args.ExecutableAction is MoveBoardCursorExecutable)
            {
                var moveCursor = args.ExecutableAction as MoveBoardCursorExecutable;
                // The cursor target name and the executable's success callback go to the smart
                // board, which hands them to its OnTutorialCursorMove subscriber; with no
                // subscriber the callback is not called.
                var actionData = moveCursor.ActionAs<MoveBoardCursor>();

                _smartBoard.TutorialCursorMove(actionData.ObjectName, moveCursor.ReturnSuccess);
            }
        }

        public void ShowSmartBoard()
        {
            this._interfaceManager.ShowWindow(PanelTypes.SmartBoard);
            // Flags the next CreateSmartBoardTexture run to capture the panel.
            this.updateSmartBoardTexture = true;
        }

        public void ShowBlackBoard()
        {
            this._interfaceManager.ShowWindow(PanelTypes.BlackBoard);
            this.updateBlackBoardTexture = true;
        }

        public void CloseSmartBoard()
        {
            // The smart board closes after the current frame ends, through
            // CloseSmartBoardCoroutine, whereas the blackboard closes at once.
            CoroutineStarter.StartCoroutine(this.CloseSmartBoardCoroutine());
        }

        public void CloseBlackBoard()
        {
            this._interfaceManager.CloseWindow(PanelTypes.BlackBoard);
        }

        /// <summary>
        /// Receives fire requests from every app built by CreateApplication. Only
        /// TeacherShowImageOnBoard is handled: it becomes an executable teacher action registered
        /// with the event manager, and any other action is ignored.
        /// </summary>
        private void FireEvent(object sender, FireEventArgs e)
        {
            if (e.Action is TeacherShowImageOnBoard)
            {
                // The cast requires the factory to return a TeacherShowImageOnBoardExecutable for
                // this action.
                var action = (TeacherShowImageOnBoardExecutable) _actionFactory.CreateAction(e.Action, _teacherAvatar,
                    null, _avatarsList);
                _eventManager.Register(null, action);

                // The image is tied to the running lecture only when a lecture has started and it
                // lists at least one image requirement.
                if (this._currentTechActivity != null)
                {
                    List<LectureImageRequirement> sceneImages = ((TeacherLecture) _currentTechActivity.Action).ImageRequirements;

                    if (sceneImages != null && sceneImages.Count > 0)
                    {
                        action.BoardEvent(_currentTechActivity);
                    }
                }
            }
        }

        private IEnumerator CloseSmartBoardCoroutine()
        {
            yield return new WaitForEndOfFrame();

            this._interfaceManager.CloseWindow(PanelTypes.SmartBoard);
        }

        /// <summary>
        /// Handles an app's request to open another app. The new app is wrapped in a window by
        /// default and added to the smart board's list.
        /// </summary>
        private void LoadApplication(object sender, LoadApplicationArgs e)
        {
            this._smartBoard.LoadApp((SmartBoardApplication)this.CreateApplication(e.TargetApplication, e.Parameters));
        }

        /// <summary>
        /// Only wrappers are subscribed to this handler, so it runs when a window quits; CloseApp
        /// removes the window from the list and raises the board's own quit event.
        /// </summary>
        private void QuitApplication(object sender, QuitApplicationArgs e)
        {
            _smartBoard.CloseApp(e);
        }

        public void ShowImage(string imgName)
        {

            // The texture is loaded only to check that the image exists; ImageViewerApp receives
            // just the name.
            var tex = InterLevelData.UnityGameState.Load<Texture2D>(imgName);
            if (tex != null)
                _smartBoard.LoadApp((SmartBoardApplication)this.CreateApplication(typeof(ImageViewerApp), imgName));
            else
                Debug.LogError("Image to display on board is not found with name : " + imgName);
        }

        /// <summary>
        /// The prefab name is the type name plus Prefab, so ImageViewerApp loads
        /// ImageViewerAppPrefab. t needs a public constructor taking the action factory, the
        /// parameters and a resource; the resource is looked up by type name and is null when
        /// absent. Wrapped smart board apps return the wrapper; every other case returns the app.
        /// </summary>
        private BoardApplication CreateApplication(Type t, object parameters, bool wrap = true)
        {
            string prefabName = t.Name + "Prefab";
            var board = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.BoardApp, prefabName));

            BoardApplication app = (BoardApplication)Activator.CreateInstance(t, _actionFactory, parameters,
                _actionFactory.ResourcesHolder.Resources.ContainsKey(t.Name) ?_actionFactory.ResourcesHolder.Resources[t.Name] :                
                null);

            // The app's fire and load requests come back to this manager; the wrapper below gets
            // only the quit handler.
            app.OnFireEvent += FireEvent;
            app.OnLoadApplication += LoadApplication;


            board.name = t.Name;
            board.GetComponent<BoardAppView>().Draw(app);

            // Only smart board apps with wrap set to true get a window; blackboard apps and
            // unwrapped apps go straight into a holder.
            if (app is SmartBoardApplication && wrap)
            {

                var wrapper = new SmartBoardAppWrapper();
                wrapper.OnQuitApplication += QuitApplication;

                var go = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.BoardAppWrapper));

                var ThisView = go.GetComponent<BoardAppView>();
                ThisView.Draw(wrapper);

                wrapper.Init(go.GetComponent<BoardAppWrapperView>(), (SmartBoardApplication) app);

                // The app view goes into the window's content area. Inside this branch the
                // condition below always picks _smartAppHolder.
                board.transform.SetParent(go.transform.Find("BoardApplicationWindow/WindowAppArea/"));
                go.transform.SetParent(app is SmartBoardApplication ? _smartAppHolder : _blackAppHolder);

                board.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

                // With stretched anchors, zero offsets make the app view fill the content area.
                board.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                board.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

                board.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

                // Random.value lies in 0 to 1, so each axis shifts by -40 to 40; a value of 0.75
                // gives +20. Each new window therefore lands at a slightly different place.
                Vector2 shakeMag = new Vector2((UnityEngine.Random.value - 0.5f) * 80f, (UnityEngine.Random.value - 0.5f) * 80f);

                // The window is inset 150 horizontally and 100 vertically from the holder's edges.
                // Adding the same shift to both offsets moves the window without resizing it.
                go.GetComponent<RectTransform>().offsetMin = new Vector2(150, 100) + shakeMag;
                go.GetComponent<RectTransform>().offsetMax = new Vector2(-150, -100) + shakeMag;
                go.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                if (app is DrawingApp && _drawing != null)
                {
                    (app as DrawingApp).SetDrawingLayout(_drawing);
                }

                // The wrapper, not the inner app, is what callers load into the SmartBoard list
                // and what later quits.
                return wrapper;
            }

            board.transform.SetParent(app is SmartBoardApplication ? _smartAppHolder : _blackAppHolder);

            board.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

            board.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            board.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

            board.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            return app;
        }

        /// <summary>
        /// Only the first required action is checked; when it is not a drawing wait, _drawing keeps
        /// its earlier value.
        /// </summary>
        private void NewMissionStarted(object sender, MissionStartedArgs e)
        {
            if (e.MissionMediator.Record.Mission.RequiredActions.Count > 0)
            {
                if (e.MissionMediator.Record.Mission.RequiredActions[0] is TeacherWaitForDrawing)
                {
                    _drawing = (TeacherWaitForDrawing) e.MissionMediator.Record.Mission.RequiredActions[0];
                }
            }

        }

        /// <summary>
        /// Captures the smart board panel into SmartBoardTexture when ShowSmartBoard has flagged
        /// it, and otherwise ends at once. A capture spans more than one frame.
        /// </summary>
        public IEnumerator CreateSmartBoardTexture()
        {
            if (!this.updateSmartBoardTexture)
            {
                yield break;
            }

            // The panel's own active state is restored after the capture, and the cursor is hidden
            // so it does not appear in the captured pixels.
            var wasActive = _smartBoardGO.activeSelf;
            KarmaCursor.ForceHideCursor = true;
            _smartBoardGO.SetActive(true);
            // The last sibling draws on top, so no other mid view panel covers the board during
            // the read.
            _smartBoardGO.transform.SetAsLastSibling();

            // Waits one frame so the newly activated panel can lay out.
            yield return null;

            // If the panel was turned off during that frame, it is turned on again and the canvas
            // layout is forced without waiting another frame.
            if (!_smartBoardGO.activeSelf)
            {
                _smartBoardGO.SetActive(true);
                _smartBoardGO.transform.SetAsLastSibling();
                Canvas.ForceUpdateCanvases();
            }

            // ReadPixels has to run after rendering has finished, so the read waits for the end of
            // the frame.
            yield return new WaitForEndOfFrame();

            // The bounding box of the holder's four world corners is used below as the screen
            // region to read.
            var cornerPositions = new Vector3[4];
            _smartAppHolder.GetWorldCorners(cornerPositions);

            var xMin = Single.PositiveInfinity;
            var xMax = Single.NegativeInfinity;
            var yMin = Single.PositiveInfinity;
            var yMax = Single.NegativeInfinity;

            for (int i = 0; i < 4; i++) {
                var corner = cornerPositions[i];
                if (corner.x < xMin) {
                    xMin = corner.x;
                }
                if (corner.x > xMax) {
                    xMax = corner.x;
                }
                if (corner.y < yMin) {
                    yMin = corner.y;
                }
                if (corner.y > yMax) {
                    yMax = corner.y;
                }
            }

            // Truncated to whole pixels; corners at x 100 and 900 and y 50 and 650 give an 800 by
            // 600 texture.
            var width = (int)(xMax - xMin);
            var height = (int)(yMax - yMin);

            this.SmartBoardTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
            // Copies that screen region to the texture's origin; Apply then uploads the pixels.
            this.SmartBoardTexture.ReadPixels(new Rect(xMin, yMin, width, height), 0, 0, false);
            this.SmartBoardTexture.Apply();
            KarmaCursor.ForceHideCursor = false;

            _smartBoardGO.SetActive(wasActive);

            // Publishes the texture to the classroom objects. The flag is then cleared, so another
            // capture needs another ShowSmartBoard.
            _classroomObjectsManager.SmartBoardScreen = SmartBoardTexture;

            this.updateSmartBoardTexture = false;
        }

        /// <summary>
        /// Performs the same capture as CreateSmartBoardTexture, but for the blackboard panel and
        /// its holder, and is gated by ShowBlackBoard.
        /// </summary>
        public IEnumerator CreateBlackBoardTexture()
        {
            if (!this.updateBlackBoardTexture)
            {
                yield break;
            }

            var wasActive = _blackBoardGO.activeSelf;
            KarmaCursor.ForceHideCursor = true;
            _blackBoardGO.SetActive(true);
            _blackBoardGO.transform.SetAsLastSibling();

            yield return null;

            if (!_blackBoardGO.activeSelf)
            {
                _blackBoardGO.SetActive(true);
                _blackBoardGO.transform.SetAsLastSibling();
                Canvas.ForceUpdateCanvases();
            }

            yield return new WaitForEndOfFrame();

            var cornerPositions = new Vector3[4];
            _blackAppHolder.GetWorldCorners(cornerPositions);

            var xMin = Single.PositiveInfinity;
            var xMax = Single.NegativeInfinity;
            var yMin = Single.PositiveInfinity;
            var yMax = Single.NegativeInfinity;

            for (int i = 0; i < 4; i++) {
                var corner = cornerPositions[i];
                if (corner.x < xMin) {
                    xMin = corner.x;
                }
                if (corner.x > xMax) {
                    xMax = corner.x;
                }
                if (corner.y < yMin) {
                    yMin = corner.y;
                }
                if (corner.y > yMax) {
                    yMax = corner.y;
                }
            }

            var width = (int)(xMax - xMin);
            var height = (int)(yMax - yMin);

            this.BlackBoardTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
            this.BlackBoardTexture.ReadPixels(new Rect(xMin, yMin, width, height), 0, 0, false);
            this.BlackBoardTexture.Apply();
            KarmaCursor.ForceHideCursor = false;

            _blackBoardGO.SetActive(wasActive);

            _classroomObjectsManager.BlackBoardScreen = BlackBoardTexture;

            this.updateBlackBoardTexture = false;
        }
    }
}
