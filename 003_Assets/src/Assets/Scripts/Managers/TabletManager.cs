/*
 * Owns the teacher's tablet and connects its apps to the game. It creates each app with its
 * resources and prefab, listens to the apps' events, and turns fired actions into executables
 * registered with the event manager. The constructor builds the teacher tablet with the operating
 * system app at the bottom and shares it with the teacher avatar and the tablet view. It also
 * tracks the latest started lecture, so tablet actions fired later can be tied to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using Assets.Scripts.Actions.Interfaces;
using Assets.Scripts.Managers.TabletApps;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public class TabletManager : ITabletManager
    {
        private readonly GameObject _gameObject;
        private readonly Transform _appHolder;
        private readonly IActionFactory _actionFactory;
        private readonly IEventManager _eventManager;
        private readonly TeacherAvatar _teacherAvatar;
        private readonly Dictionary<int, NpcAvatar> _npcAvatars;
        private readonly List<Avatar> _avatarsList;
        private readonly IInterfaceManager _interfaceManager;
        private readonly Tablet _currentTablet;


        private Dictionary<Avatar,Tablet> _tablets;

        /// <summary>
        /// Set by OnActionStarted to the most recently started TeacherLectureExecutable; stays null
        /// until one starts.
        /// </summary>
        private TeacherLectureExecutable _currentTechActivity = null;

        public TabletManager()
        {
            _interfaceManager = KarmaManagers.InterfaceManager;
            _gameObject = _interfaceManager.GetTabletGo();
            // The holder must be found before CreateTablet runs below, because CreateApplication
            // parents every app prefab under it.
            _appHolder = _gameObject.transform.Find("TabletAppHolder");
            _actionFactory = KarmaManagers.ActionFactory;
            _eventManager = KarmaManagers.EventManager;
            _teacherAvatar = InterLevelData.UnityGameState.TeacherAvatar;
            _npcAvatars = InterLevelData.UnityGameState.NpcAvatars;
            _avatarsList = _npcAvatars.Values.Cast<Avatar>().ToList();
            
            _tablets = new Dictionary<Avatar, Tablet>
            {
                {_teacherAvatar, CreateTablet()}
            };

            _teacherAvatar.Tablet = _tablets[_teacherAvatar];

            _currentTablet = _tablets[_teacherAvatar];
            _gameObject.GetComponent<TabletView>()._tablet = _currentTablet;


            _eventManager.OnStarted += new OnActionStarted(OnActionStarted);
        }

        public void ShowTablet()
        {

        }

        private void OnActionStarted(ActionStartedArgs args)
        {
            if (args.ExecutableAction is TeacherLectureExecutable)
            {
                _currentTechActivity = (TeacherLectureExecutable)args.ExecutableAction;
            }
        }

        private void FireEvent(object sender, FireEventArgs e)
        {
            ExecutableAction ea;

            // -2 is the target id the student image gallery uses; such actions get all NPC avatars
            // as recipients and no single target.
            if (e.Action.TargetId == -2)
            {
                ea = _actionFactory.CreateAction(e.Action, _teacherAvatar, null, _avatarsList);
            }
            else
            {
                ea = _actionFactory.CreateAction(e.Action, _teacherAvatar);
            }

            if (ea is TeacherLectureExecutable)
            {
                _eventManager.AddLecture(ea);
            }
            else
            {
                _eventManager.Register(null, ea);
            }

            // A tablet tech action is tied to the current lecture only when that lecture's image
            // requirements exist and are non-empty; the cast expects the lecture's action to be a
            // TeacherLecture.
            if (_currentTechActivity != null)
            {
                if (ea is ITabletTechExecutable)
                {
                    List<LectureImageRequirement> imgList = ((TeacherLecture)_currentTechActivity.Action).ImageRequirements;

                    if (!(imgList == null || imgList.Count <= 0))
                        ((ITabletTechExecutable)ea).TabletEvent(_currentTechActivity);
                }
            }


            _interfaceManager.CloseWindow(PanelTypes.Tablet);
        }

        private void LoadApplication(object sender, LoadApplicationArgs e)
        {
            // Every loaded app goes on the teacher tablet, whatever the sender.
            _currentTablet.LoadApp(CreateApplication(e.TargetApplication));
        }

        private void QuitApplication(object sender, QuitApplicationArgs e)
        {
            _currentTablet.CloseApp();
        }

        private GadgetApplication CreateApplication(Type t)
        {
            // Every app type needs a constructor taking the action factory and its resources;
            // resources are looked up by short type name, and null is passed when there are none.
            var app = (GadgetApplication)Activator.CreateInstance(t, _actionFactory, _actionFactory.ResourcesHolder.Resources.ContainsKey(t.Name) ? _actionFactory.ResourcesHolder.Resources[t.Name] : null);
            app.OnFireEvent += new FireEventHandler(FireEvent);
            app.OnLoadApplication += new LoadApplicationHandler(LoadApplication);
            app.OnQuitApplication += new QuitApplicationHandler(QuitApplication);
            // For TabletOperatingSystemApp the prefab loaded is "TabletOperatingSystemAppPrefab"
            // from the board app prefabs.
            var prefabName = t.Name + "Prefab";

            var go = UnityEngine.Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.BoardApp, prefabName));
            go.transform.SetParent(_appHolder);
            // Zero offsets put the instance's edges exactly on its anchors inside the holder, and
            // the scale is reset to 1.
            go.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            go.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.name = t.Name;

            return app;
        }

        public Tablet CreateTablet()
        {
            var tablet = new Tablet();
            tablet.LoadApp(CreateApplication(typeof(TabletOperatingSystemApp)));            
            return tablet;
        }
    }
}
