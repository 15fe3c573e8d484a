using System;

/// <summary>
/// Per-user gesture snapshot; which flags and fields apply depends on whether the gesture is
/// discrete or continuous.
/// </summary>
public struct VisualGestureData
{
    public Int64 userId;

    // Gesture data timestamp
    public float timestamp;

    // gesture name
    public string gestureName;

    // gesture info
    public bool isDiscrete;     // true, if the gesture is discrete
    public bool isContinuous;   // true, if the gesture is continuous
    public bool isComplete;     // true, if the discrete gesture is completed
    public bool isResetting;    // true for the last frame of a completed continuous gesture

    // for continuous gestures only:
    public float confidence;    // screening confidence 0 ... 1
    public float progress;      // gesture progress 0 ... 1
}


public interface VisualGestureListenerInterface
{
	// This function is called whenever any user gesture event occurs
	// Returns true to continue gesture detection or false to reset it for all users
	void GestureInProgress(Int64 userId, int userIndex, string gesture, float progress);
	/// <summary>
	/// Only this method returns a value, so it alone can reset detection as described above.
	/// </summary>
	bool GestureCompleted(Int64 userId, int userIndex, string gesture, float confidence);
}
