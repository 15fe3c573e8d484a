/*
 * Builds the mobile scenario selection screen and makes a tapped scenario the current game state.
 * On each enable the old buttons are destroyed and Init asks KarmaUtils for the scenario list. Its
 * callback, OnScenarioLoaded, puts one button in each layout slot and wires that button's click.
 * An allowed click runs OnScenarioButtonClicked, which takes the GameState from the cache or loads
 * it and stores it in InterLevelData. OnGameStateChanged then highlights the matching button and
 * raises GameStateChanged before the menu proceeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Plugins.Scripts;
using DG.Tweening;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UI.MobileUI;
using UnityEngine;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class ScenarioSelectionMobile : MonoBehaviour
    {
        public GameObject ButtonPositions;
        public GameObject ScenarioButtonPrefab;
        public GameObject MoreScenariosPanel;
        public Button ContactButton;
        public GameObject LoadingScreen;

        private bool _defaultScenarioSelected;
        private List<Transform> ScenarioButtonTransforms = new List<Transform>();
        /// <summary>
        /// CreateScenarioButton adds every button here, and DestroyScenarioButton or OnEnable
        /// removes them; selection highlighting walks this list.
        /// </summary>
        private readonly List<SetupMobileScenarioButton> _scenarioButtons = new List<SetupMobileScenarioButton>();

        private void OnEnable()
        {
                // Old buttons are destroyed before Init so re-enabling the screen does not stack a
                // second set of buttons in the slots.
                foreach (SetupMobileScenarioButton button in _scenarioButtons)
                {
                    Destroy(button.gameObject);
                }
                _scenarioButtons.Clear();
                Init();
                
            
        }

        public SetupMobileScenarioButton GetButton(int i)
        {
            if (i < _scenarioButtons.Count)
            {
                return _scenarioButtons[i];
            }else
            {
                return null;
            }

        }

        private void Init()
        {

            InterLevelData.GameTier = "Level 1";

            // Slot transforms are rebuilt on every Init.
            ScenarioButtonTransforms.Clear();
            // Each child of ButtonPositions is one slot, in child order; slot i receives scenario
            // i.
            for (int i = 0; i < ButtonPositions.transform.childCount; i++)
            {
                var rect = ButtonPositions.transform.GetChild(i).GetComponent<RectTransform>();
                ScenarioButtonTransforms.Add(rect);
            }
            string gamestatePath = InterLevelData.FinishedScenarioName;

            CoroutineStarter.StartCoroutine(KarmaUtils.LoadScenarioList(gamestatePath, InterLevelData.GameTier, OnScenarioLoaded));

            // Clearing listeners first keeps repeated Init calls from opening the link more than
            // once per tap.
            ContactButton.onClick.RemoveAllListeners();
            ContactButton.onClick.AddListener(() => Application.OpenURL(RemoteConfig.configList.Lookup("unlocklink")));

        }

        private void OnScenarioLoaded(ScenarioInfos infos)
        {
            // Stops at whichever runs out first: 10 scenarios and 6 slots give 6 buttons, and the
            // rest are not shown.
            for (int i = 0; i < infos.ScenarioInfoList.Count && i < ScenarioButtonTransforms.Count; i++)
            {
                var newScenarioButton = CreateScenarioButton(
                    infos.ScenarioInfoList[i], ScenarioButtonTransforms[i], false, i);

                //Scenario List
                ScenarioInfo scnInfo = infos.ScenarioInfoList[i];

                // Indices below the maximum level, looked up in the remote config for the email
                // stored in PlayerPrefs, can load a scenario. For example, a maximum of 3 enables
                // indices 0 to 2, and higher buttons open MoreScenariosPanel instead.
                if (i <
                    RemoteConfig.configList.MaxLevelLookup(PlayerPrefs.GetString("Email"))) {
                    newScenarioButton.transform.Find("anim")
                        .GetComponent<Button>().onClick.AddListener(() => {

                            InterLevelData.GameTier = scnInfo.Type;

                            var chosenLanguage = Localizer.Instance.CurrentLanguage;
                            string languageCode = System.Enum.GetName(typeof(LanguageType), chosenLanguage);

                            // Scenario folders sit under StreamingAssets/Scenarios/<language enum
                            // name>/<scenario id>, and are searched only when the scenario isn't
                            // cached yet.
                            string baseDir = InterLevelData.StreamingAssetsPath + $"/Scenarios/{languageCode}";
                            List<string> allfolders = new List<string>(Directory.GetDirectories(baseDir));
                            string scnGameStatePath = string.Empty;
                            // For a cached scenario the path stays empty, which
                            // OnScenarioButtonClicked never reads because it takes the state from
                            // the cache.
                            if (KarmaUtils.GetScenario(scnInfo.ScenarioId.ToString()) == null) 
                            {
                                scnGameStatePath = allfolders.Find(x => x.Split(Path.DirectorySeparatorChar).Last() == scnInfo.ScenarioId.ToString());
                                if (scnGameStatePath == null) {
                                    Debug.LogError("Couldn't find scenario file with id : " + scnInfo.ScenarioId);
                                    return;
                                }
                            }

                            // A button that is already loading ignores further taps, so one
                            // scenario is not loaded twice at once.
                            if (!newScenarioButton.LoadingState) {
                                StartCoroutine(OnScenarioButtonClicked(newScenarioButton,
                                    scnGameStatePath + "/gameState.xml", string.Empty, scnInfo,
                                    false));
                            }
                        });
                }
                else {
                    newScenarioButton.transform.Find("anim")
                        .GetComponent<Button>().onClick.AddListener(() => {
                            MoreScenariosPanel.SetActive(true);
                        });
                }

                // Buttons start at zero scale and bounce in over one second, staggered by 0.15 s
                // each: button 0 starts after 1 s and button 3 after 1.45 s.
                newScenarioButton.transform.localScale = Vector3.zero;
                newScenarioButton.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBounce).SetDelay(1 + ( i * .15f ));

            }

        }

        ///<summary>
        /// Instantiate a scenario button prefab and initialize it
        ///</summary>
        private SetupMobileScenarioButton CreateScenarioButton(
            ScenarioInfo info, Transform root, bool isCustomScenario, int index)
        {
            // The prefab is parented under the slot transform, so the slot decides where the
            // button appears.
            var newButtonGo = Instantiate(KarmaResources.Load<GameObject>(PrefabType.SetupMobileScenarioButton), root);
            if (!isCustomScenario)
            {

                var chosenLanguage = Localizer.Instance.CurrentLanguage;
                // For any language but English, a fixed set of scenario names is rewritten to the
                // English titles below; two match by substring and the rest exactly, and only the
                // first matching branch applies.
                if (chosenLanguage != LanguageType.English){
                    if (info.Name == "Simülasyonu Öğren")
                    {
                        info.Name = "How to Play";
                    }
                    else if (info.Name.Contains("Çemberde İç ve Dış"))
                    {
                        info.Name = "Internal and External Angle in Circle";
                    }else if(info.Name == "Çokgenlerde İç ve Dış Açı" )
                    {
                        info.Name = "Internal and External Angle in Polygons";
                    }else if (info.Name =="Dairede Alan" )
                    {
                        info.Name = "Area in Closed Disc";
                    }else if (info.Name.Contains("Dik ve Paralel"))
                    {
                        info.Name = "Vertical and Parallel Lines";
                    }else if(info.Name == "Eşlik ve Benzerlik" )
                    {
                        info.Name = "Equality and Similarity";
                    }else if (info.Name == "Pi Sayısı" )
                    {
                        info.Name = "PI Number";
                    }

                }
                // Built-in scenarios get their id string as name and custom ones their name,
                // mirroring how OnScenarioButtonClicked picks the cache key.
                newButtonGo.GetComponent<SetupMobileScenarioButton>().Init(info, info.ScenarioId.ToString() , index);
            }
            else
            {
                newButtonGo.GetComponent<SetupMobileScenarioButton>().Init(info, info.Name, index);
            }

            newButtonGo.transform.localScale = Vector3.one;


            _scenarioButtons.Add(newButtonGo.GetComponent<SetupMobileScenarioButton>());
            return newButtonGo.GetComponent<SetupMobileScenarioButton>();
        }

        private void DestroyScenarioButton(SetupMobileScenarioButton scenarioButton)
        {
            _scenarioButtons.Remove(scenarioButton);
            Destroy(scenarioButton.gameObject);
        }

        private IEnumerator OnScenarioButtonClicked(SetupMobileScenarioButton button, string gamestatePath, string defaultScenarioName, ScenarioInfo scenarioInfo, bool isCustomScenario)
        {
            GameState cachedGs; 
            if (isCustomScenario)
            {
                cachedGs = KarmaUtils.GetScenario(scenarioInfo.Name);
            }else
            {
                cachedGs = KarmaUtils.GetScenario(scenarioInfo.ScenarioId.ToString());
            }

            bool shouldChangeGameState = true;
            if (cachedGs == null)
            {
                button.LoadingState = true;
                LoadingScreen.SetActive(true);
                // Waits for the async load. If the load reports cancellation, a returned state is
                // still attached to the button, but shouldChangeGameState stays false, so the
                // current game state is kept while the menu still proceeds.
                yield return KarmaUtils.LoadScenarioAsync(gamestatePath, (gameState, isCancelled) =>
                {
                    cachedGs = gameState;
                    shouldChangeGameState = !isCancelled;
                    KarmaUtils.SetEnvironment(gameState);
                });

                // A failed parse removes the button and hides the loading screen, and returns
                // before MenuNavigator.Proceed.
                if (cachedGs == null)
                {
                    Debug.LogError("GameState couldn't be parsed : " + scenarioInfo.ScenarioId);
                    if (button != null)
                    {
                        DestroyScenarioButton(button);
                    }
                    LoadingScreen.SetActive(false);
                    yield break;
                }

                if (scenarioInfo != null)
                {
                    cachedGs.Type = scenarioInfo.Type;
                }

                if (isCustomScenario)
                {
                    cachedGs.Scenario.Name = scenarioInfo.Name;
                }

                if (button != null)
                {
                    button.SetGameState(cachedGs);

                    button.LoadingState = false;
                    LoadingScreen.SetActive(false);
                }
            }
            else
            {
                // A cached state is attached to the button only if it has none yet.
                if (button.GameState == null)
                {
                    button.SetGameState(cachedGs);
                }
            }
             
            // A cache hit always reaches here with shouldChangeGameState still true.
            if (shouldChangeGameState)
            {
                _defaultScenarioSelected = true;
                InterLevelData.EditorGameState = cachedGs;
                InterLevelData.UnityGameState = KarmaUtils.GetUnityGameState(cachedGs, InterLevelData.GameId, isCustomScenario);
                OnGameStateChanged(isCustomScenario);
            }

            MenuNavigator.Proceed();
        }
        public event GameStateChangedEventHandler GameStateChanged;

        protected virtual void OnGameStateChanged(bool isCustomScenario)
        {


            // Buttons whose GameState equals EditorGameState are selected and all others
            // deselected; locked buttons ignore both calls.
            foreach (SetupMobileScenarioButton scenarioButton in _scenarioButtons)
            {
                if (scenarioButton.GameState != InterLevelData.EditorGameState)
                {
                    scenarioButton.Deselect();
                }
                else
                {
                    scenarioButton.Select();
                   
                }
            }

            // A new scenario view is created from Resources on every change and given the readable
            // name and description.
            GameObject scenarioView = (GameObject)Instantiate(Resources.Load(KarmaResources.GetPath(PrefabType.SetupScenarioView)));
            scenarioView.GetComponent<ScenarioView>().Init(InterLevelData.EditorGameState.Scenario.ReadableName, InterLevelData.EditorGameState.Scenario.Description);
            if (GameStateChanged != null)
            {
                GameStateChanged(isCustomScenario);
            }
        }
    }
}
