/*
 * Turns a teacher's three averages into a 0 to 5 star rating and reveals the earned stars one
 * after another. Awake hides every star image under StarsParent. SetResults picks the rating and
 * starts one delayed coroutine per star, each firing that star's Appear trigger.
 */
using System.Collections;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;

public class StarsView : Assets.Scripts.UI.UIElement
{
	Transform _starsParent;

	void Awake()
	{
		_starsParent = transform.Find("StarsParent");
		foreach (Transform child in _starsParent)
		    child.GetComponent<UnityEngine.UI.Image>().enabled = false;
    }

	public void SetResults(TeacherParams teacherParams)
    {
        int starsAmount = 0;
	    // The rating is the highest tier where all three averages are strictly above the
	    // threshold. Example: 85, 92 and 81 are all above 80 but not all above 90, giving 4. An
	    // average of exactly 50 in any parameter gives 0.
	    if (teacherParams.ConcentrationAvg > 90 && teacherParams.EnjoymentAvg > 90 && teacherParams.KnowledgeAvg > 90)
	    {
	        starsAmount = 5;
	    }
        else if (teacherParams.ConcentrationAvg > 80 && teacherParams.EnjoymentAvg > 80 && teacherParams.KnowledgeAvg > 80)
	    {
	        starsAmount = 4;
	    }
        else if (teacherParams.ConcentrationAvg > 70 && teacherParams.EnjoymentAvg > 70 && teacherParams.KnowledgeAvg > 70)
        {
            starsAmount = 3;
        }
        else if (teacherParams.ConcentrationAvg > 60 && teacherParams.EnjoymentAvg > 60 && teacherParams.KnowledgeAvg > 60)
        {
            starsAmount = 2;
        }
        else if (teacherParams.ConcentrationAvg > 50 && teacherParams.EnjoymentAvg > 50 && teacherParams.KnowledgeAvg > 50)
        {
            starsAmount = 1;
	    }
	    for (int i = 0; i < starsAmount; i++)
	    {
            GameObject img = _starsParent.Find("Image_Star" + i).gameObject;
            // Staggered reveal: star 0 fires at 0.5 s, star 1 at 1.0 s, and so on up to 2.5 s for
            // the fifth star.
            StartCoroutine(WaitAndShowStar(0.5f * (i + 1), img));
	    }
    }

    IEnumerator WaitAndShowStar(float waitDuration, GameObject starGo)
    {
        yield return new WaitForSeconds(waitDuration);
        starGo.GetComponent<Animator>().SetTrigger("Appear");
    }
}
