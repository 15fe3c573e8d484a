/*
 * Concrete mobile scenario button. Init reads its animator, loader image and inner Button, and
 * fills in the level number, title, score, lock state and stars. It must run before any other
 * member, because the others use those references. SetGameState later swaps in the loaded
 * scenario's readable title. The selection and pointer handlers recolour the inner Button by
 * assigning the edited ColorBlock back, since ColorBlock is a struct and edits to the cached copy
 * take effect only on assignment.
 */
using Assets.Scripts;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using System.Globalization;
using UI.MobileUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class SetupMobileScenarioButton : ASetupScenarioButton
    {
        public override void Init(ScenarioInfo info, string scnName, int index)
        {
            _anim = GetComponent<Animator>();
            _loaderImage = transform.Find("anim/Loader").gameObject;
            // Goes through the LoadingState setter, so the static loading event fires only if the
            // animator's current flag said loading.
            LoadingState = false;

            ScenarioId = info.ScenarioId;

            ScenarioName = scnName;

            LevelText.text = (index + 1).ToString();

            if (_title == null)
            {
                _title = transform.Find("anim/Title").GetComponent<Text>();
            }

            // Uppercases the name with the current language's culture, then adds the score out of
            // 100 on a second line.
            _title.text = info.Name.ToUpper(new CultureInfo(Localizer.Instance.GetCurrentLanguageStringCode(), false)) + Environment.NewLine + KarmaUtils.GetScore(info) + "/100";

            _animButton = transform.GetChild(0).GetComponent<Button>();
            _animButtonColorBlock = _animButton.colors;

            CheckUnlocked(info, index);
            CheckStarRating(info);

        }

        public override void SetGameState(GameState gs)
        {
            _title.text = gs.Scenario.ReadableName.ToUpper(
                new CultureInfo(Localizer.Instance.GetCurrentLanguageStringCode(), false));
            ScenarioName = gs.Scenario.Name;

            GameState = gs;
        }

        public override void SetScenarioPlayed(int playedState)
        {
            _anim.SetInteger("Played", playedState);
        }

        protected override StringId StateToString(int playedState)
        {
            // -1 is a fail, 1 a pass and 2 a great result; 0 and any other value count as not
            // played.
            switch (playedState)
            {
                case -1:
                    return StringId.FailResult;
                case 1:
                    return StringId.PassResult;
                case 2:
                    return StringId.GreatResult;
                default:
                    return StringId.ResultNotPlayed;
            }
        }

        #region Button Selection Management

        public override void Select()
        {
            // Locked buttons never change colour on selection.
            if (IsLockedLevel) return;

            _animButtonColorBlock.normalColor = _selectedColor;
            _animButtonColorBlock.highlightedColor = _selectedColor;

            _animButton.colors = _animButtonColorBlock;

            _currentColor = _selectedColor;

            _isSelected = true;


        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (_animButton == null || IsLockedLevel) return;

            if (_isSelected)
            {
                _animButtonColorBlock.highlightedColor = _selectedColor;
                _animButton.colors = _animButtonColorBlock;
                    
            }
            else
            {
                _animButtonColorBlock.highlightedColor = _hoverColor;
                _animButton.colors = _animButtonColorBlock;
            }

        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            if (_animButton == null || IsLockedLevel) return;

            if (_isSelected)
            {
                // While selected, _currentColor holds the selected colour, so leaving keeps the
                // highlight matching the normal colour.
                _animButtonColorBlock.highlightedColor = _currentColor;
                _animButton.colors = _animButtonColorBlock;
            }
            else
            {

                _animButtonColorBlock.highlightedColor = Color.white;
                _animButton.colors = _animButtonColorBlock;
            }

        }

        public override void Deselect()
        {
            if (IsLockedLevel) return;

            // Only the normal colour is reset here; the highlight colour is rewritten on the next
            // pointer enter or exit.
            _animButtonColorBlock.normalColor = Color.white;
            _animButton.colors = _animButtonColorBlock;

            _currentColor = Color.white;

            _isSelected = false;
        }
        #endregion

        //We pass the index to identify if it's locked
        protected override void CheckUnlocked(ScenarioInfo scenarioInfo, int index)
        {
            var currentLevel = KarmaUtils.GetLevel();
            // Indices above the player's level are locked; with level 2, indices 0 to 2 are open
            // and 3 onward are locked.
            var lockLevel = index > currentLevel;
            IsLockedLevel = lockLevel;
            _animButton.interactable = !IsLockedLevel;
            LockImage.SetActive(IsLockedLevel);

                ScenarioIcon.sprite = Resources.Load<Sprite>(IsLockedLevel ? "Textures\\ScenarioIcons\\Mobile\\" + (scenarioInfo.Level + 1) :
                "Textures\\ScenarioIcons\\Mobile\\" + (scenarioInfo.Level + 1));
            

        }

        protected override void CheckStarRating(ScenarioInfo scenarioInfo)
        {
            // One star per full 30 points: a score of 75 gives 2 stars, 90 or 100 give 3, and
            // under 30 gives none.
            int stars = (int)(KarmaUtils.GetScore(scenarioInfo) / 30);

            var root = ScorePanel.transform;
            var path = @"Textures\UITextures\ReportPage\Star_ReportPage";
            var star = Resources.Load<Sprite>(path);

            if (star != null && root != null && stars > 0)
            {
                // Only the first stars slots get the sprite, capped by ScorePanel's child count;
                // the rest keep their existing sprite.
                for (int i = 0; i < stars && i < root.childCount; i++)
                {
                    root.GetChild(i).GetComponent<Image>().sprite = star;
                }
            }
        }

        public override void OnDisable()
        {
            // The normal colour goes back to white whenever the button is disabled; the null check
            // covers a button that Init never set up.
            _currentColor = Color.white;
            if(_animButton != null)
            {
                
            _animButtonColorBlock.normalColor = _currentColor;
            _animButton.colors = _animButtonColorBlock;
            }
        }
    }
}
