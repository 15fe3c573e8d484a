/*
 * Shows a classroom's students as a column of name buttons, with the selected student's name, bio,
 * personality sliders and gender image beside it. Initialize stores the list and reuses buttons
 * made by earlier calls, creating only the missing ones or deactivating the surplus, and then
 * selects the first button. Every click goes through StudentNameButtonClicked, which keeps a
 * single selected button and calls Show to fill the detail fields.
 */
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts;

using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

using UnityEngine;
using UnityEngine.UI;

public class ScenarioInfoStudentTabContent: MonoBehaviour
{
    public Text Name;
    public Text Sex;
    public Text Stuff;
    public Slider O_Slider;
    public Slider C_Slider;
    public Slider E_Slider;
    public Slider A_Slider;
    public Slider N_Slider;
    public GameObject MaleImage;
    public GameObject FemaleImage;
    public GameObject ButtonsHolder;
    public Scrollbar ContentScrollBar;

    private List<Student> _studentList;
    private List<StudentNameButton> _instantiatedButtons = new List<StudentNameButton>();
    private StudentNameButton _activeStudentNameButton;

    public void Initialize(List<Student> studentList)
    {
        _studentList = studentList;
        InitializeStudentNameButtons();
    }

    private void InitializeStudentNameButtons()
    {
        var studentCount = _studentList.Count;

        // Equal counts take this branch and create nothing. With 3 buttons and 5 students, 2 are
        // created at i = 0 and 1 and appended at indexes 3 and 4, so by the end of the loop
        // indexes 0 to 4 all exist and each gets a student.
        if ( _instantiatedButtons.Count <= studentCount )
        {
            var buttonsToCreateCount = studentCount - _instantiatedButtons.Count;
            for ( var i = 0; i < studentCount; i++ )
            {
                if ( i < buttonsToCreateCount )
                {
                    var studentButtonGo = Instantiate(KarmaResources.Load<GameObject>(PrefabType.StudentNameButton));
                    studentButtonGo.transform.SetParent(ButtonsHolder.transform);
                    studentButtonGo.transform.localScale = Vector3.one;

                    var buttonScript = studentButtonGo.GetComponent<StudentNameButton>();

                    //Make buttons smaller to fix broken layout due fonts of different languages
                    buttonScript.ButtonHeight = 30.0f;
                    buttonScript.StudentName.fontSize = 12;

                    _instantiatedButtons.Add(buttonScript);

                    // buttonScript is declared inside the loop, so each listener captures its own
                    // button.
                    buttonScript.StudentButtonComponent.onClick.AddListener(() => StudentNameButtonClicked(buttonScript));
                }
                var b = _instantiatedButtons[i];
                b.Initialize(_studentList[i]);
            }
        }
        else
        {
            // With 5 buttons and 3 students, buttons 0 to 2 get new students and buttons 3 and 4
            // are deactivated.
            var activeButtonCount = studentCount;

            for ( var i = 0; i < _instantiatedButtons.Count; i++ )
            {
                if ( i < activeButtonCount )
                {
                    var button = _instantiatedButtons[i];
                    button.Initialize(_studentList[i]);

                    //Make buttons smaller to fix broken layout due fonts of different languages
                    button.StudentName.fontSize = 12;

                    continue;
                }
                _instantiatedButtons[i].Deactivate();
            }
        }

        //Have the selection logic in a separate function.
        //Everything else in this function is initialization
        // The buttons are reused, so the old selection is dropped and the new list's first student is shown.
        if ( _activeStudentNameButton != null )
        {
            _activeStudentNameButton.IsSelected = false;
            _activeStudentNameButton = null;
        }
        // This needs at least one button, so on the first call the student list must not be empty.
        StudentNameButtonClicked(_instantiatedButtons[0]);
    }

    public void Show(Student student)
    {
        // Both images are turned on first so that exactly one stays visible after the gender check
        // below.
        MaleImage.SetActive(true);
        FemaleImage.SetActive(true);

        Name.text = student.FullName;
        // A null bio becomes empty, the literal two characters "/t" are removed, and line breaks
        // are doubled, so "A\nB" becomes "A\n\nB\n".
        Stuff.text = ( student.Bio ?? string.Empty ).Replace("/t", string.Empty).Replace("\n", "\n\n") + "\n";

        var ocean = student.Personality;

        O_Slider.value = ocean.O;
        C_Slider.value = ocean.C;
        E_Slider.value = ocean.E;
        A_Slider.value = ocean.A;
        N_Slider.value = ocean.N;

        if ( student.Gender == GenderType.Male )
        {
            FemaleImage.SetActive(false);
        }
        else
            MaleImage.SetActive(false);

        ContentScrollBar.value = 1;
        // This brings back the scrollbar that StudentNameButtonClicked hides before calling Show.
        ContentScrollBar.gameObject.SetActive(true);
    }

    private void StudentNameButtonClicked(StudentNameButton selectedButton)
    {
        // Clicking the already selected button does nothing, so the view is not refilled.
        if ( _activeStudentNameButton == selectedButton )
        {
            return;
        }

        if ( _activeStudentNameButton != null )
        {
            _activeStudentNameButton.IsSelected = false;
        }

        ContentScrollBar.gameObject.SetActive(false);

        _activeStudentNameButton = selectedButton;
        _activeStudentNameButton.IsSelected = true;
        Show(selectedButton.StudentInfo);
    }
}
