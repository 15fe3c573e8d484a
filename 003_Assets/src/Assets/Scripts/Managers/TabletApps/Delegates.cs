/*
 * Handler signatures for tablet app events; the tutorial cursor handler takes a name and a
 * callback, not a sender and arguments.
 */
using System;

namespace Assets.Scripts.Managers.TabletApps
{
    public delegate void FireEventHandler(object sender, FireEventArgs e);

    public delegate void LoadApplicationHandler(object sender, LoadApplicationArgs e);

    public delegate void QuitApplicationHandler(object sender, QuitApplicationArgs e);

    public delegate void TutorialCursorMoveHandler(string name, Action callback);
}
