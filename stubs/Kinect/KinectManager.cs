// Stand-in for the Kinect v2 asset (KinectManager): there is no sensor here, so no user is ever tracked; the manager only holds the avatar controllers given to it.
using System.Collections.Generic;
using UnityEngine;

public class KinectManager : MonoBehaviour
{
    private static KinectManager _instance;

    public List<AvatarController> avatarControllers = new List<AvatarController>();

    public static KinectManager Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }
}
