using UnityEngine;

public class ButtonScaler : MonoBehaviour
{
	Vector3 scale;
	float amplitude = 0.025f;
	// Use this for initialization
	void Start () {
		scale = transform.localScale;
	
	}
	
	// Update is called once per frame
	void Update () {
		// All three axes pulse between 0.975 and 1.025 at 3 rad/s, about a 2.1 s period. The scale
		// read in Start is overwritten.
		for (int i=0;i<3;++i) {
			scale [i] = amplitude * Mathf.Sin (Time.time * 3f) + 1;
		}
		transform.localScale = scale; 
	}
}
