/*
 * Turns Kinect ZoomIn and ZoomOut gesture progress for one user index into per-frame depth
 * changes, broadcast through the static OnZoomProgress event; completion or cancellation clears
 * the baseline so a new gesture starts fresh.
 */
using UnityEngine;

public class KinectZoomGestureListener : MonoBehaviour, KinectGestures.GestureListenerInterface
{
	public delegate void ZoomProgressHandler(float deltaZoom);
	public static event ZoomProgressHandler OnZoomProgress;

	public long userIndex;
	/// <summary>
	/// Last scaled depth; 0 at start and -1 after a gesture ends both mean there is no baseline
	/// yet.
	/// </summary>
	private float previousZoom;

	public void UserDetected(long userId, int userIndex)
	{

	}

	public void UserLost(long userId, int userIndex)
	{

	}

	public void GestureInProgress(long userId, int userIndex, KinectGestures.Gestures gesture, float progress, KinectInterop.JointType joint, Vector3 screenPos)
	{
		if (OnZoomProgress != null && userIndex == this.userIndex)
		{
			if (gesture == KinectGestures.Gestures.ZoomOut || gesture == KinectGestures.Gestures.ZoomIn)
			{
				// Only the second half of a gesture's progress feeds the zoom.
				if (progress > 0.5f)
				{
					// Example: z of 0.30 then 0.32 gives 30 then 32, so the handler receives about
					// 2. The first sample after a reset only sets the baseline.
					float newZoom = screenPos.z * 100f;
					if (previousZoom > 0)
					{
						float deltaZ = newZoom - previousZoom;
						if (deltaZ != 0)
							OnZoomProgress.Invoke(deltaZ);
					}
					previousZoom = newZoom;
				}
			}
		}
	}

	public bool GestureCompleted(long userId, int userIndex, KinectGestures.Gestures gesture, KinectInterop.JointType joint, Vector3 screenPos)
	{
		if (userIndex == this.userIndex)
		{
			if (gesture == KinectGestures.Gestures.ZoomOut || gesture == KinectGestures.Gestures.ZoomIn)
			{
				previousZoom = -1;
			}
		}

		// Returns true for every gesture and user.
		return true;
	}

	public bool GestureCancelled(long userId, int userIndex, KinectGestures.Gestures gesture, KinectInterop.JointType joint)
	{
		if (userIndex == this.userIndex)
		{
			if (gesture == KinectGestures.Gestures.ZoomOut || gesture == KinectGestures.Gestures.ZoomIn)
			{
				previousZoom = -1;
			}
		}

		return true;
	}
}
