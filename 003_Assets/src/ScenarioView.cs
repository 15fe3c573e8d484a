/*
 * Builds the description panel for the selected scenario: the title is upper-cased using the
 * current language's culture, and the description is split on '_' into alternating heading and
 * body entries under StuffHolder. Awake destroys another found view instance.
 */
using System.Globalization;
using System.Linq;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using TMPro;

public class ScenarioView : MonoBehaviour
{
    public Text Title;
    public Transform StuffHolder;

    public void Init(string title, string description)
    {
        TextInfo txtInfo = new CultureInfo(Localizer.Instance.GetCurrentLanguageStringCode(), false).TextInfo;
        Title.text = txtInfo.ToUpper(title);
        // Text before the first '_' is skipped; odd pieces become headings and even pieces bodies,
        // so "x_INTRO_text_GOAL_more" gives Intro, text, Goal, more.
        var splitDescription = description.Split('_');

		for (int i = 1; i < splitDescription.Count(); i += 1)
		{
			var des = Instantiate(KarmaResources.Load<GameObject>(i%2==1?PrefabType.ScenarioViewTitle:PrefabType.ScenarioViewText), StuffHolder, false);
			// Headings are lower-cased, stripped of leading newlines and given a capital first
			// letter; bodies only lose their tabs.
			des.GetComponent<Text>().text = (i%2 == 1?FirstCharToUpper(splitDescription[i].TrimStart('\n').ToLowerInvariant()): splitDescription[i].Replace("\t", ""));
		}
    }

    private string FirstCharToUpper(string input)
    {
        if (string.IsNullOrEmpty(input))
            return input;
        var first = input.First();
        return first.ToString().ToUpper() + input.Substring(1);
    }

    private void Awake()
    {
        // Finds an object by the default clone name; if it is a different instance than this one,
        // that instance is destroyed.
        GameObject prevView = GameObject.Find("ScenarioView(Clone)");
        if (prevView != gameObject)
        {
            Destroy(prevView);
        }
    }
}
