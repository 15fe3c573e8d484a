using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Student details panel of the scenario setup.
/// </summary>
public class StudentTab : MonoBehaviour
{
    public Button ExitButton;
}
