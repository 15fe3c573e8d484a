/*
 * Holds one avatar's Kinect-driven pose: a reset flag, a translation and a list of joint
 * rotations, which start as false, the zero vector and an empty list. The list is handed out by
 * reference, so changing it changes this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class KinectAvatarData
{
    private bool isReset;
    private Vector3 trans;
    private List<Quaternion> jointRotations;

    public KinectAvatarData()
    {
        this.isReset = false;
        this.trans = Vector3.zero;
        this.jointRotations = new List<Quaternion>();
    }

    public bool IsReset
    {
        get { return this.isReset; }
        set { this.isReset = value; }
    }

    public Vector3 Trans
    {
        get { return this.trans; }
        set { this.trans = value; }
    }

    public List<Quaternion> JointRotations
    {
        get { return this.jointRotations; }
        set { this.jointRotations = value; }
    }
}
