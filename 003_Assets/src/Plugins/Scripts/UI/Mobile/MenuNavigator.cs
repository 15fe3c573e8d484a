/*
 * Runs a mobile menu flow through one static navigator instance. Panels listed in _menus slide in
 * and out with DOTween, and Proceed moves to an explicit menu or to the current menu's Next or
 * Prev. Awake must run first: it stores the instance, reorders the entries by their MenuType value
 * and wires the next and previous buttons. The next button either navigates or, when a custom
 * action is set, shows the loading screen, hides the navigator and runs that action.
 * NavigationEvent reports each move with the old and new menu.
 */
namespace Plugins.Scripts.UI.Mobile
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using DG.Tweening;
    using Assets.Scripts;
    using UnityEngine;
    using UnityEngine.UI;

    public class MenuNavigator : MonoBehaviour
    {
        public const float AnimationDuration = 1.00f;

        /// <summary>
        /// Set in Awake. The static methods act on it, and the most recent Awake wins.
        /// </summary>
        static MenuNavigator _instance;

        [SerializeField, Tooltip("Should be set before runtime")]
        MenuEntry[] _menus;

        [SerializeField]
        MenuType _startingMenu;

        [SerializeField]
        Button _nextButton;

        [SerializeField]
        Button _prevButton;

        [SerializeField]
        GameObject _loadingScreen;

        [SerializeField]
        GameObject _loaderPanel;

        /// <summary>
        /// Tweens from the last move, completed before the next move starts.
        /// </summary>
        List<Tweener> _curAnims;

        public static event Action<MenuType, MenuType> NavigationEvent;

        public MenuType CurrentMenu { get; private set; }

        /// <summary>
        /// Runs in place of navigation when the next button is clicked. ProceedInternal overwrites
        /// it on every move, so it lasts only until the next navigation.
        /// </summary>
        private Action _nextAction;

        public Button NextButton
        {
            get
            {
                return _nextButton;
            }
        }

        public Button PrevButton
        {
            get
            {
                return _prevButton;
            }
        }

        private void Awake()
        {
            _instance = this;
            _curAnims = new List<Tweener>();

            // The array has one slot fewer than there are MenuType values. Each entry goes to the
            // index of its Type so the indexer can look it up directly; if two entries share a
            // Type, the later one wins.
            var values = new MenuEntry[Enum.GetValues(typeof(MenuType)).Length - 1];

            foreach (var menu in _menus)
            {
                values[(int)menu.Type] = menu;
            }
            _menus = values;

            CurrentMenu = _startingMenu;
            foreach (var menu in _menus)
            {
                // Only the starting menu is active at first.
                menu.RectTransform.gameObject.SetActive(menu.Type == CurrentMenu);
            }

            _nextButton.gameObject.SetActive(!this[CurrentMenu].NextHidden);
            _prevButton.gameObject.SetActive(!this[CurrentMenu].PrevHidden);

            _nextButton.onClick.AddListener(() =>
            {
                if (_nextAction == null)
                {
                    Proceed();
                }
                else
                {
                    _loadingScreen.gameObject.SetActive(true);
                    // The navigator's own object is deactivated before the action runs.
                    gameObject.SetActive(false);
                    _nextAction();
                }
            });

            _prevButton.onClick.AddListener(() =>
            {
                Proceed(true);
            });
        }

        private void CompleteAndClearAnims()
        {
            foreach (var anim in _curAnims)
            {
                // Complete(true) also fires callbacks, so a leaving panel's OnComplete still
                // deactivates it.
                anim.Complete(true);
            }

            _curAnims.Clear();
        }

        void Animate(RectTransform rect, bool enter, bool back)
        {
            rect.gameObject.SetActive(true);
            // Forward moves slide left: the new panel goes from x 2000 to 0 and the old one from 0
            // to -2000 over AnimationDuration. Back mirrors this, entering from -2000 and leaving
            // to 2000.
            rect.anchoredPosition = enter ? (Vector2.right * (back ? -2000 : 2000)) : Vector2.zero;

            var anim = rect.DOAnchorPos(
                enter ? Vector2.zero : Vector2.right * (back ? 2000 : -2000), AnimationDuration);

            if (!enter)
            {
                anim.OnComplete(() =>
                {
                    rect.gameObject.SetActive(false);
                });
            }
            _curAnims.Add(anim);
        }

        private void ProceedInternal(bool back, MenuEntry next, Action customNextAction)
        {
            _nextAction = customNextAction;
            // An explicit target wins. Otherwise the current entry's Prev or Next is looked up; if
            // that gives null nothing moves, although the custom action has already been replaced.
            next = next ?? this[back ? this[CurrentMenu].Prev : this[CurrentMenu].Next];
            if (next != null)
            {
                CompleteAndClearAnims();

                Animate(this[CurrentMenu].RectTransform, false, back);
                Animate(next.RectTransform, true, back);

                // Fired before CurrentMenu changes, with the old menu first.
                if (NavigationEvent != null)
                {
                    NavigationEvent(CurrentMenu, next.Type);
                }

                CurrentMenu = next.Type;
                _nextButton.gameObject.SetActive(!this[CurrentMenu].NextHidden);
                _prevButton.gameObject.SetActive(!this[CurrentMenu].PrevHidden);
            }
        }

        public static void Proceed(bool back = false, MenuType type = MenuType.None, Action customNextAction = null)
        {
            // A type that the indexer maps to null makes ProceedInternal fall back to the current
            // menu's Next or Prev.
            _instance.ProceedInternal(back, _instance[type], customNextAction);
        }

        public static void SetCustomNextAction(Action action)
        {
            _instance._nextAction = action;
        }

        /// <summary>
        /// Returns null for any value outside the array instead of throwing.
        /// </summary>
        MenuEntry this[MenuType menu]
        {
            get
            {
                var num = (int)menu;
                if (num < 0 || num >= _menus.Length)
                {
                    return null;
                }
                return _menus[num];
            }
        }

        [Serializable]
        class MenuEntry
        {
            public RectTransform RectTransform;
            public MenuType Type;
            public MenuType Next;
            public MenuType Prev;
            public bool NextHidden;
            public bool PrevHidden;
        }

        /* Proceed with a delay. Wait until MenuNavigator identifies itself if it is the first 
         * static variable accessed early in awakening cycle.*/
        public static void DelayedProceed(bool back = false, MenuType type = MenuType.None, Action customNextAction = null)
        {
            CoroutineStarter.StartCoroutine(DelayedProceedCoroutine(back, type, customNextAction));
        }

        static IEnumerator DelayedProceedCoroutine(bool back = false, MenuType type = MenuType.None, Action customNextAction = null)
        {
            // Waits frame by frame until an Awake has set the instance, then navigates the same
            // way Proceed does.
            yield return new WaitUntil(() => _instance != null);
            _instance.ProceedInternal(back, _instance[type], customNextAction);
        }

        public static void SetLoaderState(bool state)
        {
            // Does nothing if no navigator exists yet.
            if (_instance != null)
            {
                _instance._loaderPanel.SetActive(state);
            }
        }
    }
}

/// <summary>
/// Groups a button with its image and text. The setters allow any of the three to be swapped later.
/// </summary>
public class ActivityButtonWrapper
{
    public ActivityButtonWrapper(UnityEngine.UI.Button button, UnityEngine.UI.Image image, UnityEngine.UI.Text text)
    {
        Button = button;
        Image = image;
        Text = text;
    }

    public UnityEngine.UI.Button Button { get; set;  }
    public UnityEngine.UI.Image Image { get; set; }
    public UnityEngine.UI.Text Text { get; set; }
}
