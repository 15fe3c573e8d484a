/*
 * Pulses the object each frame by setting all three local scale axes to 1 ± 0.025, following a
 * sine of three times the game time.
 */
using UnityEngine;

public class ButtonScaler : MonoBehaviour
{
    private Vector3 scale;
    private float amplitude = 0.025f;

    private void Start()
    {
        scale = transform.localScale;
    }

    private void Update()
    {
        for (var i = 0; i < 3; i++)
        {
            scale[i] = amplitude * Mathf.Sin(Time.time * 3) + 1;
        }

        transform.localScale = scale;
    }
}
