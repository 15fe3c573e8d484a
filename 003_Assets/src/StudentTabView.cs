/*
 * Rebuilds the list of student name buttons from a classroom each time Init runs, and raises
 * OnClickedStudent with the student whose button was clicked. Buttons from an earlier Init are
 * destroyed first, so a second call replaces the list instead of adding to it.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;

/// <summary>
/// Student list of the score view: one name button per student of the classroom; a click
/// reports the student.
/// </summary>
public class StudentTabView : MonoBehaviour
{
    public RectTransform ButtonsHolder;

    private readonly List<StudentNameButton> _buttons = new List<StudentNameButton>();

    public event Action<Student> OnClickedStudent;

    public void Init(Classroom classroom)
    {
        foreach (var button in _buttons)
        {
            Destroy(button.gameObject);
        }
        // Unity destroys the old objects only at the end of the frame, so the list is emptied here
        // and no stale button is kept.
        _buttons.Clear();

        foreach (var student in classroom.Students)
        {
            var button = Instantiate(KarmaResources.Load<GameObject>(PrefabType.StudentNameButton), ButtonsHolder, false).GetComponent<StudentNameButton>();
            button.Initialize(student);
            var clicked = student;
            button.StudentButtonComponent.onClick.AddListener(() =>
            {
                // With no subscriber, a click does nothing.
                if (OnClickedStudent != null) OnClickedStudent(clicked);
            });
            _buttons.Add(button);
        }
    }
}
