/*
 * Shows the internet browser board app as a single window image that switches between a connected
 * and a not-connected sprite based on the view model's IsConnected. Draw binds the view to the
 * app, connects the app's go-back request to a forced quit, and redraws before handing over to the
 * base view.
 */
using Assets.Scripts.Managers.BoardApps;
using Assets.Scripts.Managers.TabletApps;
using Assets.Scripts.UI.Mid.Tablet;
using UnityEngine;
using UnityEngine.UI;


public class InternetBrowserAppView : BoardAppView
{
    private InternetBrowserApp _viewModel;
    private Image _window;

    [SerializeField]
    private Sprite _connectedImage;

    [SerializeField]
    private Sprite _notConnectedImage;


    private void Awake()
    {
        _window = transform.Find("Window").GetComponent<Image>();
    }

    public override void Draw(GadgetApplication peek)
    {
        // peek must be an InternetBrowserApp; otherwise the cast yields null and the next line
        // throws.
        _viewModel = peek as InternetBrowserApp;
        _viewModel.OnGoBackApplication += GoBack;

        Redraw();
        base.Draw(peek);
    }

    private void GoBack(object sender, System.EventArgs e)
    {
        _viewModel.ForceQuit();
    }

    public override void Redraw()
    {
        _window.sprite =  _viewModel.IsConnected ? _connectedImage : _notConnectedImage;
    }
}
