using System;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

// ReSharper disable once CheckNamespace

public class StudentDetailsPanel : ScenarioDetailsPanel
{
    // Use this for initialization

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public override void SetPanelInformation()
    {
        base.SetPanelInformation();

        // The key is resolved by name and case-insensitively. Enum.Parse throws if StringId has no
        // member named Student.
        var students = Localizer.Instance.GetString((StringId) Enum.Parse(typeof(StringId), "Student", true));
        // Shows the student count followed by the localized word, e.g. "24 Students".
        Description.text = InterLevelData.ScenarioEnvironment.Classroom.Students.Count +
                           " " + students;
    }
}
