/*
 * Abstract base for a scenario selection button. It holds the button's serialized UI references,
 * the scenario id, name and GameState it shows, and its selection colours. It declares the
 * operations a concrete button supplies for initialising, locking, star rating, selection and
 * pointer hover. The only member with its own logic, LoadingState, keeps an animator flag, a
 * loader image and a static event in step, so a subclass must assign _anim and _loaderImage before
 * the property is read or set.
 */
using System;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public abstract class ASetupScenarioButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public bool IsLockedLevel;
        public Text LevelText;
        public Image ScenarioIcon;
        public GameObject LockImage;
        public GameObject ScorePanel;
        public Text _title;

        protected Animator _anim;
        protected GameObject _loaderImage;
        protected bool _isSelected;
        protected Button _animButton;
        protected ColorBlock _animButtonColorBlock;
        protected Color _currentColor;
        protected object firstOrDefault;

        protected Color _hoverColor = new Color32(0xFF, 0xC0, 0x29, 0xFF);
        protected Color _selectedColor = new Color32(0xFF, 0x98, 0x29, 0xFF);

        /// <summary>
        /// Static, so one subscription hears loading changes from every button; the argument is the
        /// new loading state.
        /// </summary>
        public static event Action<bool> LoadingStateChangeEvent;

        public GameState GameState { get; protected set; }

        public int ScenarioId { get; protected set; }

        public string ScenarioName { get; protected set; }

        public bool LoadingState
        {
            get
            {
                // Loading is the inverse of the animator's Loaded flag, so a button counts as
                // loading until Loaded is set.
                return !_anim.GetBool("Loaded");
            }
            set
            {
                if (LoadingStateChangeEvent != null && LoadingState != value)
                {
                    LoadingStateChangeEvent(value);
                }
                _anim.SetBool("Loaded", !value);
                _loaderImage.SetActive(value);
            }
        }

        public abstract void OnPointerEnter(PointerEventData eventData);

        public abstract void OnPointerExit(PointerEventData eventData);

        public abstract void Init(ScenarioInfo info, string scnName, int index);

        public abstract void SetGameState(GameState gs);

        public abstract void SetScenarioPlayed(int playedState);

        protected abstract StringId StateToString(int playedState);

        public abstract void Select();

        public abstract void Deselect();

        protected abstract void CheckUnlocked(ScenarioInfo scenarioInfo, int index);

        protected abstract void CheckStarRating(ScenarioInfo scenarioInfo);

        public abstract void OnDisable();
    }
}
