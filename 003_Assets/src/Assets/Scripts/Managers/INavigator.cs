using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// Same GetPath signature as IEventManager, so one class could implement both.
    /// </summary>
    public interface INavigator
    {
        /// <summary>
        /// Get path from origin to target waypoints, uses default delta
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        List<Vector3> GetPath(Vector3 origin, Vector3 target);
    }
}
