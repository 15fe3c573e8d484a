// Stand-in for the Kinect v2 asset (AvatarController, with the project's ExtractData/ApplyData): with no sensor the avatar is not driven; the controller keeps the last pose applied to it and hands that back when the pose is extracted (the pose type, KinectAvatarData, is the project's own, so it is taken as a type parameter).
using UnityEngine;

public class AvatarController : MonoBehaviour
{
    public GameObject offsetNode;

    private object _pose;

    public void ExtractData<T>(ref T data)
    {
        if (_pose is T) data = (T)_pose;
    }

    public void ApplyData<T>(T data)
    {
        _pose = data;
    }
}
