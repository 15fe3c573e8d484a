// Stand-in for the Kinect v2 asset (KinectGestures, KinectInterop): the gesture listener contract and the enums it names; with no sensor no gesture ever fires.
using UnityEngine;

public class KinectGestures : MonoBehaviour
{
    public enum Gestures
    {
        ZoomIn,
        ZoomOut
    }

    public interface GestureListenerInterface
    {
        void UserDetected(long userId, int userIndex);

        void UserLost(long userId, int userIndex);

        void GestureInProgress(long userId, int userIndex, Gestures gesture, float progress, KinectInterop.JointType joint, Vector3 screenPos);

        bool GestureCompleted(long userId, int userIndex, Gestures gesture, KinectInterop.JointType joint, Vector3 screenPos);

        bool GestureCancelled(long userId, int userIndex, Gestures gesture, KinectInterop.JointType joint);
    }
}

public class KinectInterop
{
    public enum JointType
    {
    }
}
