using System;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

/// <summary>
/// Holds focused tutorial that is not based on a scenario.
///
/// NOTE (#32028): This will fail on IL2CPP-builds, and needs to be replaced with convenience class(es)
/// to support that platform.
/// </summary>
public class TutorialHolderCustom : TutorialHolder
{
    [SerializeField] private string tutorialType;

    private TutorialBase tutorial;

    protected override void Awake()
    {
        // tutorialType must be a type name that Type.GetType can resolve to a TutorialBase
        // subclass. Otherwise the cast or CreateInstance throws.
        tutorial = (TutorialBase)Activator.CreateInstance(Type.GetType(tutorialType));

        Initialize(Localizer.Instance.GetString(tutorial.Title), Localizer.Instance.GetString(tutorial.Description));
    }

    public override void StartTutorial()
    {
        // The prepared instance is handed over and a fresh one is made, so the next start does not
        // reuse a tutorial that has already run.
        InterLevelData.ActiveTutorial = tutorial;

        tutorial = (TutorialBase)Activator.CreateInstance(Type.GetType(tutorialType));
    }
}
