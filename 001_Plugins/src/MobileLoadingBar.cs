/*
 * Loops a loading indicator through Bars, advancing _speed bars per second. The current bar is
 * drawn fully opaque and the others at half alpha; each enable restarts at the first bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MobileLoadingBar : MonoBehaviour
{
	public List<Image> Bars = new List<Image>();

	[SerializeField]
	private float _speed = 5.0f;

	private float _timer;
	void OnEnable()
	{
		_timer = 0;
	}

	void Update()
	{
		_timer += Time.deltaTime * _speed;
		var currentBar = Bars[(int)_timer % Bars.Count];

		foreach (var image in Bars)
		{
			var color = image.color;
			color.a = (image == currentBar) ? 1f : 0.5f;
			image.color = color;
		}
	}
}
