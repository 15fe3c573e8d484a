/*
 * Keeps an object upright while turning it on the horizontal plane to face directly away from the
 * main camera, finding the camera late if none existed at Start.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	Transform _main;
	Transform _tr;

	void Awake()
	{
		_tr = transform;
	}

	// Use this for initialization
	public void Start()
	{
		if (Camera.main != null)
		{
			_main = Camera.main.transform;
		}
	}

	// Update is called once per frame
	void Update()
	{
	    if (_main == null && Camera.main != null)
	    {
	        _main = Camera.main.transform;
	    }

        if (_main != null)
        {
            // Aims at the camera's horizontal offset mirrored through the object. For an object at
            // (0,0,0) and a camera at (0,5,10), it looks at (0,0,-10).
            _tr.LookAt((new Vector3(_main.position.x - _tr.position.x, 0, _main.position.z - _tr.position.z) * -1) + _tr.position, Vector3.up);
        }
	}
}
