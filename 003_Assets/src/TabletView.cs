/*
 * Hosts the tablet window and shows whichever app is on top of the tablet. The back and home
 * buttons forward to the tablet, and Show subscribes to its PropertyChanged event. Each change
 * destroys the app views the tablet no longer contains, then finds the top app's view by class
 * name and draws it.
 */
using System.ComponentModel;
using System.Linq;
using Assets.Scripts.Managers;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Mid.Tablet;
using UnityEngine;

using UnityEngine.UI;

public class TabletView : UIElement
{
    private GameObject _clock;

    public Tablet _tablet;

    private Transform _backButton;
    private Transform _homeButton;

    private AppView _current;

    private void Awake()
    {
        Type = PanelTypes.Tablet;
        IsWindow = true;
        _clock = transform.Find("TopBar/TopRight/Clock").gameObject;
        // The clock text is set once here to a fixed value and is not updated anywhere in this
        // class.
        _clock.GetComponent<Text>().text = "22 : 11";

        _backButton = transform.Find("TabletControlButtons/TabletBackButton");
        _backButton.GetComponent<Button>().onClick.AddListener(() => { _tablet.Back(); });

        _homeButton = transform.Find("TabletControlButtons/TabletHomeButton");
        _homeButton.GetComponent<Button>().onClick.AddListener(() => { _tablet.Home(); });
    }

    public override void ShowElement()
    {
        base.ShowElement();
        Show();
    }

    public void Show()
    {
        // Removed first so Redraw is attached only once however often Show runs.
        _tablet.PropertyChanged -= Redraw;
        _tablet.PropertyChanged += Redraw;
        Redraw(null, null);
    }

    private void OnDestroy()
    {
        // Unsubscribes so the tablet does not keep calling Redraw on a destroyed view.
        if (_tablet != null)
        {
            _tablet.PropertyChanged -= Redraw;
        }
    }

    private void Redraw(object sender, PropertyChangedEventArgs e)
    {
        // A child AppView counts as closed when the tablet does not report its GameObject name as
        // contained.
        var closedAppViews =
            transform.GetComponentsInChildren<AppView>()
                .Where(x => !_tablet.Contains(x.name));

        foreach (var x in closedAppViews)
        {
            Destroy(x.gameObject);
        }

        // Each app's view object under TabletAppHolder must be named exactly after the top app's
        // class name, or Find returns null.
        _current = transform.Find("TabletAppHolder/" + _tablet.Peek().GetType().Name).GetComponent<AppView>();
        _current.Draw(_tablet.Peek());
    }
}
