/*
 * A window panel for the blackboard. Showing it subscribes to _board's PropertyChanged and redraws
 * at once. Every property change then calls Redraw on each active AppView component under this
 * object. _board must be set before Show runs.
 */
using Assets.Scripts.Managers.BoardApps;
using Assets.Scripts.UI;
using System.ComponentModel;
using UnityEngine;
using BlackBoard = Assets.Scripts.Managers.TabletApps.BlackBoard;

public class BlackBoardView : UIElement {

    public BlackBoard _board = null;

    void Awake() {
        Type = Assets.Scripts.Managers.PanelTypes.BlackBoard;
        IsWindow = true;

    }

    public override void ShowElement() {
        base.ShowElement();
        Show();
    }

    public void Show() {
        // Removed first so Redraw is attached only once however often Show runs.
        _board.PropertyChanged -= Redraw;
        _board.PropertyChanged += Redraw;
        Redraw(null, null);
    }

    private void Redraw(object sender, PropertyChangedEventArgs e) {
        foreach (var appView in transform.GetComponentsInChildren<Assets.Scripts.UI.Mid.Tablet.AppView>()) {
            appView.Redraw();
        }
    }
}
