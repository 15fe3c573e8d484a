/*
 * Builds the mobile top bar's button map and wires its clicks to the interface manager. Init
 * replaces Buttons with a new dictionary, looks up each button by its hierarchy path and registers
 * it under its PanelTypes key, so each key is added once per call. The options-panel buttons open
 * windows, the Options button toggles the stack view, and the media buttons are set up only for
 * non-spectators.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts;
using Assets.Scripts.Managers;

public class MobileTopPanelControler : NewPanelTopController
{
    /// <summary>
    /// Unity calls this before Start, so Buttons is filled as soon as the object loads.
    /// </summary>
    protected override void Awake()
    {
        Init();
    }

    public override void Init()
    {
        Buttons = new Dictionary<PanelTypes, GameObject>();

        // The paused-info label is optional; when it is set, its first child Text shows the
        // localized tutorial hint.
        if (_pausedInfo != null)
        {
            _pausedInfo.GetComponentInChildren<Text>().text = ScenarioManagerLibrary.LocalizationNamespace.Localizer.Instance.GetString(ScenarioManagerLibrary.LocalizationNamespace.StringId.Hint_PlayTutorial);
        }

        // Get direct access to button holders
        var holderOptions = transform.Find("Panel_" + PanelTypes.Options + "/ButtonHolder");
        // Both holders are looked up by path below this transform and must exist, because the
        // button lookups below dereference them.
        var holderMedia = transform.Find("Panel_Media/ButtonHolder");

        // Quit Confirmation
        var confirm = holderOptions.Find("Button_" + PanelTypes.QuitConfirmation).gameObject;
        confirm.GetComponent<Button>().onClick.AddListener(() =>
        {
            // reset our QuitConfirmation panel
            OnOuitPanelOpen();
            KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.QuitConfirmation, null);
        });
        Buttons.Add(PanelTypes.QuitConfirmation, confirm);

        // Settings
        var buttonSettings = holderOptions.Find("Button_" + PanelTypes.Settings).gameObject;
        Buttons.Add(PanelTypes.Settings, buttonSettings);
        buttonSettings.GetComponent<Button>().onClick.AddListener(() => KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.Settings, null));

        // Help
        var buttonHelp = holderOptions.Find("Button_" + PanelTypes.HelpPanel).gameObject;
        Buttons.Add(PanelTypes.HelpPanel, buttonHelp);
        buttonHelp.GetComponent<Button>().onClick.AddListener(() => KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.HelpPanel, null));

        // Options
        var paneltopoptions = GameObject.Find(name: "Button_" + PanelTypes.Options);
        // Unlike the other buttons, this one is searched scene-wide by name rather than under this
        // transform. A click animates the Options panel and toggles the stack view: it closes the
        // view if it is open and opens it otherwise.
        paneltopoptions.GetComponent<Button>().onClick.AddListener(() =>
        {
            KarmaManagers.InterfaceManager.Animate(PanelTypes.Options, null, false);

            if (KarmaManagers.InterfaceManager.IsWindowOpen(PanelTypes.StackView, null))
                KarmaManagers.InterfaceManager.CloseWindow(PanelTypes.StackView,null);
            else
                KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.StackView, null);
        });
        Buttons.Add(PanelTypes.Options, paneltopoptions);

        // Time control
        if (!KarmaNetwork.IsSpectator)
        {
            // Spectators get no time controls, so Slower, Faster and PlayPause are then absent
            // from Buttons and the play/pause fields are not set here.
            Transform slower = holderMedia.transform.Find("Button_Slower");
            Buttons.Add(PanelTypes.Slower, slower.gameObject);
            slower.GetComponent<Button>().onClick.AddListener(() => OnGameTimeSlower());

            Transform faster = holderMedia.transform.Find("Button_Faster");
            Buttons.Add(PanelTypes.Faster, faster.gameObject);
            faster.GetComponent<Button>().onClick.AddListener(() => OnGameTimeFaster());

            // The play/pause button gets no click listener here; only its object, the two sprites
            // and its speed label are cached.
            _playPauseButton = holderMedia.transform.Find("Button_" + PanelTypes.PlayPause).gameObject;
            Buttons.Add(PanelTypes.PlayPause, _playPauseButton);

            _resumeButtonImage = KarmaResources.Load<Sprite>(ResourceType.MobilePlayButton);
            _pauseButtonImage = KarmaResources.Load<Sprite>(ResourceType.MobilePauseButton);
            _speedText = _playPauseButton.transform.Find("Text_Speed").GetComponent<Text>();
        }
    }
}
