using UnityEngine;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// ShowTablet takes no arguments, so which tablet appears is left to the implementation.
    /// </summary>
    public interface ITabletManager
    {
        /// <summary>
        /// Show Tablet
        /// </summary>
        void ShowTablet();
    }
}
