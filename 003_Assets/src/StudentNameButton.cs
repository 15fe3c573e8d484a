using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button naming one student; the list that owns it handles the click and the selection.
/// </summary>
public class StudentNameButton : MonoBehaviour
{
    public Button StudentButtonComponent;
    public Text StudentName;

    public Student StudentInfo { get; private set; }

    public bool IsSelected { get; set; }

    public float ButtonHeight
    {
        get { return ((RectTransform)transform).sizeDelta.y; }
        set
        {
            var rect = (RectTransform)transform;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, value);
        }
    }

    public void Initialize(Student student)
    {
        StudentInfo = student;
        StudentName.text = student.FullName;
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
