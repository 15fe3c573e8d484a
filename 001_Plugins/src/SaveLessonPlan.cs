using UnityEngine;
using UnityEngine.UI;

public class SaveLessonPlan : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shown only in debug builds. Start still runs on, so the listener is added either way.
        gameObject.SetActive(Debug.isDebugBuild);
        GetComponent<Button>().onClick.AddListener(() => {
                        FindObjectOfType<LessonPlanView>().SaveLessonPlan();
        });
    }
}
