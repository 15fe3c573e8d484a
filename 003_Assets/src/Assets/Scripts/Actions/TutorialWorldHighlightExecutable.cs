/*
 * The enable path instantiates the UiArrow prefab as a child named "Highlight", two units above
 * the named world object. The disable path destroys that child. If the object cannot be found, it
 * logs an error and returns before base setup. Execute succeeds on the first poll, and Completing
 * is empty, so the highlight outlives the step.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class TutorialWorldHighlightExecutable : TutorialExecutableAction
    {
        public override void Starting()
        {
            TutorialWorldHighlight baseAction = ActionAs<TutorialWorldHighlight>();
            GameObject go = GameObject.Find( baseAction.HighlightedObjectName );
            if( go == null )
            {
                Debug.LogError( "Couldn't find object to highlight : " + baseAction.HighlightedObjectName );
                return;
            }

            GameObject arrowGO = KarmaResources.Load<GameObject>( PrefabType.UiArrow );
            // Show the arrow
            if( baseAction.ToggleType == TutorialToggleType.Enable )
            {
                GameObject newHighlight = Object.Instantiate(arrowGO);
                // The disable branch relies on this exact name to locate the highlight later.
                newHighlight.name = "Highlight";
                newHighlight.transform.SetParent( go.transform );
                // The position is local to the parent, so the arrow follows the object as it
                // moves.
                newHighlight.transform.localPosition = Vector3.up * 2f;
            }
            else
            {
                // Only the first child named "Highlight" is removed.
                Object.Destroy( go.transform.Find( "Highlight" ).gameObject );
            }

            base.Starting();
        }

        public override void Completing()
        {
            
        }

        protected override ActionState Execute()
        {
            return ActionState.Success;
        }
    }
}
