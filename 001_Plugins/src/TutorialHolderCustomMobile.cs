/*
 * Builds a tutorial from a type name set in the inspector and uses its title and description keys
 * to set up the holder. StartTutorial hands that instance to InterLevelData and creates a fresh
 * one.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class TutorialHolderCustomMobile : TutorialHolder
{
    [SerializeField]
    private string tutorialType;

    private TutorialBase tutorial;

    protected override void Awake()
    {
        // Type.GetType returns null for an unknown name, and CreateInstance then throws, so
        // tutorialType must name a TutorialBase type that has a parameterless constructor.
        tutorial = (TutorialBase)System.Activator.CreateInstance(System.Type.GetType(tutorialType));
        Initialize(Localizer.Instance.GetString(tutorial.Title),Localizer.Instance.GetString(tutorial.Description));
    }

    public override void StartTutorial()
    {
        InterLevelData.ActiveTutorial = tutorial;
        //Then we recreate the tutorial so we can do this again later.
        tutorial = (TutorialBase)System.Activator.CreateInstance(System.Type.GetType(tutorialType));
    }
}
