// Stand-in for CN Controls (CnControls.CnInputManager): no on-screen stick is registered, so an axis falls back to Unity's own input axis (0 here, with no device).
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName)
        {
            return Input.GetAxis(axisName);
        }
    }
}
