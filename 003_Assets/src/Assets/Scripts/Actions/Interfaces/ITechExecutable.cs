using UnityEngine;

namespace Assets.Scripts.Actions.Interfaces
{
    /// <summary>
    /// Base of the board and tablet executables; Tooltip is writable as well as readable.
    /// </summary>
    public interface ITechExecutable
    {
        /// <summary>
        /// Use this when a technology is required indicating what to do on that technology
        /// </summary>
        string Tooltip { get; set; }
    }
}
