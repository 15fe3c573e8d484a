/*
 * Handler signatures for the focus-application and set-drawing events of board apps.
 */
namespace Assets.Scripts.Managers.BoardApps
{
    public delegate void FocusApplicationHandler(object sender, FocusApplicationArgs e);

    public delegate void SetDrawingHandler(object sender, SetDrawingArgs e);
}
