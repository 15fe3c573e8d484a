/*
 * Deactivates its GameObject on Awake unless running on a mobile platform.
 */
using UnityEngine;

public class DisableOnMobile : MonoBehaviour
{

    void Awake()
    {
        if (Application.isMobilePlatform == false)
        {
            this.gameObject.SetActive(false);
        }
    }
}
