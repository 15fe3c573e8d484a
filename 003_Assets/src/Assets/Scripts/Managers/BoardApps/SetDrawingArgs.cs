using System;

namespace Assets.Scripts.Managers.BoardApps
{
    /// <summary>
    /// Arguments of the set drawing event of BlackBoardApp
    /// </summary>
    public class SetDrawingArgs : EventArgs
    {
    }
}
