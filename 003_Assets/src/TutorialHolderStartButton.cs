/*
 * Makes this button start the nearest parent tutorial holder's tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHolderStartButton : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => GetComponentInParent<TutorialHolder>().StartTutorial());
    }
}
