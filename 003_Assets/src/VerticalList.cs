/*
 * Stacks its children downward from y = 0, in edit mode as well as play mode, and runs Sort again
 * whenever the child count changes. Each child gets zero horizontal offsets and moves the stack
 * down by its own height, or by a nested list's CalculateHeight. The list's own height becomes the
 * total.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VerticalList : MonoBehaviour
{
	int childCount;

	private void Start()
	{
		childCount = 0;
	}

	// Update is called once per frame
	void Update () {
        if (this.childCount != transform.childCount)
        {
            this.childCount = transform.childCount;
            Sort();
        }
	}

	public float CalculateHeight()
	{
		// Adds 25 units of padding. For children 30 and 40 high, they sit at y 0 and -30, Sort
		// returns 70, and this returns 95.
		return Sort() + 25;

	}

	public float Sort()
	{
		float currentY = 0;

		foreach (Transform child in transform)
		{

			VerticalList childNest = child.GetComponentInChildren<VerticalList>();

			if (childNest != null)
			{
				RectTransform rectChild = child as RectTransform;

				rectChild.anchoredPosition = new Vector2(0, currentY);
				rectChild.offsetMin = new Vector2(0, rectChild.offsetMin.y);
				rectChild.offsetMax = new Vector2(0, rectChild.offsetMax.y);

				currentY -= childNest.CalculateHeight();
			}
			else
			{
                RectTransform rectChild = child as RectTransform;

                rectChild.anchoredPosition = new Vector2(0, currentY);
                rectChild.offsetMin = new Vector2(0, rectChild.offsetMin.y);
                rectChild.offsetMax = new Vector2(0, rectChild.offsetMax.y);

                currentY -= rectChild.sizeDelta.y;
			}
		}

		RectTransform currentRect = transform as RectTransform;
		currentRect.sizeDelta = new Vector2(currentRect.sizeDelta.x, -currentY);

		return -currentY;
	}
}
