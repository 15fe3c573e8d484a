/*
 * Fills a panel with draggable option buttons for one lesson method. Each call first destroys the
 * panel's existing children, then creates one MethodDetailButton prefab for each string and adds
 * DragHandler and MethodParameterButtonView to it. Each view is initialised with the Clone result
 * of the scenario's first action whose runtime type equals lessonType. Image lists also load each
 * texture and turn it into the button's sprite. Content lists write the shown text back into the
 * action on click.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI.ScenarioSetup;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.UI.ScenarioSetup
{
    public class MethodParameterView : MonoBehaviour
    {
        public GameObject methodParametersPanel;
        public void ListLessonMethodImagesParameters(List<string> imageNameList, GameState gameState, System.Type lessonType)
        {
            // Unity's Destroy takes effect after the current frame, so the children stay in place
            // while this loop enumerates them.
            foreach (Transform aActionButton in methodParametersPanel.transform)
            {
                Destroy(aActionButton.gameObject);
            }

            foreach (var option in imageNameList)
            {
                GameObject _methodParameter = Instantiate(KarmaResources.Load<GameObject>(PrefabType.MethodDetailButton), methodParametersPanel.transform);
                _methodParameter.AddComponent<DragHandler>();
                MethodParameterButtonView methodParameterButtonView = _methodParameter.AddComponent<MethodParameterButtonView>();
                // Linq First throws when no action in RewardingSettings has exactly lessonType as
                // its runtime type.
                var m =  gameState.Scenario.RewardingSettings.Actions.First(x => x.GetType() == lessonType).Clone();
                methodParameterButtonView.Init(new FlowEntryLesson(m));
                // The image name doubles as the content text; SetImageParameter then hides
                // see-more and stores the name in the action.
                methodParameterButtonView.SetContentLesson(option);
                methodParameterButtonView.SetImageParameter(lessonType, option);
                    
                Texture2D aTexture = InterLevelData.UnityGameState.Load<Texture2D>(option);
                // The rect covers the whole texture and the pivot is its centre.
                Rect rec = new Rect(0, 0, aTexture.width, aTexture.height);
                Vector2 pivot = new Vector2(0.5f, 0.5f);
                
                methodParameterButtonView.BackgroundImage.sprite = Sprite.Create(aTexture, rec, pivot);
            }
        }
        
        public void ListLessonMethodContentParameters(List<string> lessonContents, GameState gameState, System.Type lessonType)
        {
            foreach (Transform aActionButton in methodParametersPanel.transform)
            {
                Destroy(aActionButton.gameObject);
            }

            foreach (var option in lessonContents)
            {
                GameObject _methodParameter = Instantiate(KarmaResources.Load<GameObject>(PrefabType.MethodDetailButton), methodParametersPanel.transform);
                _methodParameter.AddComponent<DragHandler>();
                MethodParameterButtonView methodParameterButtonView = _methodParameter.AddComponent<MethodParameterButtonView>();
                var m =  gameState.Scenario.RewardingSettings.Actions.First(x => x.GetType() == lessonType).Clone();
                methodParameterButtonView.Init(new FlowEntryLesson(m));
                methodParameterButtonView.SetContentLesson(option);
                _methodParameter.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // This writes the shown text, with tabs and CRLF already removed, back into
                    // the action, so after a click the action holds the stripped text.
                    _methodParameter.GetComponent<MethodParameterButtonView>().SetContentLesson(_methodParameter.GetComponent<MethodParameterButtonView>().ContentText);
                });
            }
        }

    }
}
