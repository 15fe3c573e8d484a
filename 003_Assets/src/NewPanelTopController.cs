/*
 * Drives the top bar of the game screen. Init wires the quit, settings, help and options buttons
 * to window calls on the interface manager and records each button by panel type. For
 * non-spectators it also wires the speed buttons to the speed events and caches the play/pause
 * button, its two sprites and its speed label. SetPlayPauseButton must follow Init on a
 * non-spectator, because it uses that cached button and subscribes the pause and resume handlers
 * to the caller's events. Later calls update the speed text, the scenario name and the pause
 * banner.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

public class NewPanelTopController : UIElement
{
    // Вызывается из кнопки
    public event OnGameTimeFaster GameTimeFaster;
    // Вызывается из кнопки
    public event OnGameTimeSlower GameTimeSlower;
    public event QuitPanelOpenedHandler OnQuitPanelOpened;

    [SerializeField] protected GameObject _pausedInfo;
    [SerializeField] protected Text _scenarioName;

    protected Sprite _resumeButtonImage;
    protected Sprite _pauseButtonImage;

    protected GameObject _playPauseButton;
    protected Text _speedText;

#pragma warning disable 0618
    /// <summary>
    /// Maps panel types to their button objects; spectators get only the quit, settings, help and
    /// options entries.
    /// </summary>
    public Dictionary<PanelTypes, GameObject> Buttons { get; protected set; }
#pragma warning restore 0618

    protected virtual void Awake()
    {
        Init();
    }

    public virtual void Init()
    {
        Buttons = new Dictionary<PanelTypes, GameObject>();

        if (_pausedInfo != null)
        {
            _pausedInfo.GetComponentInChildren<Text>().text = Localizer.Instance.GetString(StringId.NEW_PAUSE);
        }

        // Button names are "Button_" plus the enum name, e.g. "Button_QuitConfirmation"; quit,
        // options and play/pause are found anywhere in the scene, the others under this transform.
        var buttonQuit = GameObject.Find("Button_" + PanelTypes.QuitConfirmation);
        buttonQuit.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Listeners are notified before the confirmation window opens.
            if (OnQuitPanelOpened != null)
            {
                OnQuitPanelOpened.Invoke();
            }
            KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.QuitConfirmation);
        });
        Buttons.Add(PanelTypes.QuitConfirmation, buttonQuit);

        var panelOptions = transform.Find("Panel_Options");

        var buttonSettings = panelOptions.Find("Button_" + PanelTypes.Settings).gameObject;
        Buttons.Add(PanelTypes.Settings, buttonSettings);
        buttonSettings.GetComponent<Button>().onClick.AddListener(() =>
        {
            KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.Settings);
        });

        var buttonOptions = GameObject.Find("Button_" + PanelTypes.Options);
        var buttonHelp = panelOptions.Find("Button_" + PanelTypes.HelpPanel).gameObject;
        Buttons.Add(PanelTypes.HelpPanel, buttonHelp);
        buttonHelp.GetComponent<Button>().onClick.AddListener(() =>
        {
            KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.HelpPanel);
        });
        // Options toggles its window instead of only opening it.
        buttonOptions.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (KarmaManagers.InterfaceManager.IsWindowOpen(PanelTypes.Options))
            {
                KarmaManagers.InterfaceManager.CloseWindow(PanelTypes.Options);
            } 
            else 
            {
                KarmaManagers.InterfaceManager.ShowWindow(PanelTypes.Options);
            }
        });
        Buttons.Add(PanelTypes.Options, buttonOptions);

        // Spectators get no speed or play/pause controls, so those fields stay unset for them.
        if (!KarmaNetwork.IsSpectator)
        {
            var buttonSlower = transform.Find("Button_Slower");
            Buttons.Add(PanelTypes.Slower, buttonSlower.gameObject);
            buttonSlower.GetComponent<Button>().onClick.AddListener(() =>
            {
                GameTimeSlower();
            });

            var buttonFaster = transform.Find("Button_Faster");
            Buttons.Add(PanelTypes.Faster, buttonFaster.gameObject);
            buttonFaster.GetComponent<Button>().onClick.AddListener(() =>
            {
                GameTimeFaster();
            });

            _playPauseButton = GameObject.Find("Button_" + PanelTypes.PlayPause);
            Buttons.Add(PanelTypes.PlayPause, _playPauseButton);

            _resumeButtonImage = KarmaResources.Load<Sprite>(ResourceType.PlayButton);
            _pauseButtonImage = KarmaResources.Load<Sprite>(ResourceType.PauseButton);

            _speedText = _playPauseButton.transform.Find("Text_Speed").GetComponent<Text>();
        }
    }

    public void SetInfo(UnityGameState gameState)
    {
        // Players never see the scenario name; spectators see it uppercased with the culture of
        // the current interface language.
        if (!KarmaNetwork.IsSpectator)
        {
            if (_scenarioName != null)
                _scenarioName.gameObject.SetActive(false);
        }
        else
        {
            _scenarioName.text = gameState.Scenario.ReadableName.ToUpper(
                new CultureInfo(Localizer.Instance.GetCurrentLanguageStringCode(), false));
            _scenarioName.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The events are taken by ref so the handler subscriptions land on the caller's own delegate
    /// fields, not on local copies.
    /// </summary>
    public void SetPlayPauseButton(System.Action action, ref OnGamePaused pauseEvent, ref OnGameResumed resumeEvent)
    {
        _playPauseButton.GetComponent<Image>().sprite = KarmaTime.IsPaused ? _resumeButtonImage : _pauseButtonImage;

        // Each call adds another listener, so calling this twice runs the action twice per click.
        _playPauseButton.GetComponent<Button>().onClick.AddListener(() => action());

        _playPauseButton.GetComponent<ButtonController>().SetPlayParameter(true);

        pauseEvent += OnPause;
        resumeEvent += OnResume;
    }

    /// <summary>
    /// Uses the ButtonController's play state when there is one, and otherwise swaps the sprite.
    /// </summary>
    protected void OnPause()
    {
        var buttonController = _playPauseButton.GetComponent<ButtonController>();
        if (buttonController)
            buttonController.SetPlayParameter(false);
        else
            _playPauseButton.GetComponent<Image>().sprite = _resumeButtonImage;
    }

    protected void OnResume()
    {
        var buttonController = _playPauseButton.GetComponent<ButtonController>();
        if (buttonController)
            buttonController.SetPlayParameter(true);
        else
            _playPauseButton.GetComponent<Image>().sprite = _pauseButtonImage;
    }

    public void SetMissionButtonHighlight(bool isMissionFire)
    {
    }

    public void OnGameSpeedChanged(float timeScale)
    {
        if (!KarmaNetwork.IsSpectator)
        {
            // One decimal in the current culture, e.g. 2 gives "x2.0" and 1.5 gives "x1.5".
            _speedText.text = "x" + timeScale.ToString("f1");
        }
    }

    /// <summary>
    /// Raises GameTimeSlower only when it has subscribers.
    /// </summary>
    public virtual void OnGameTimeSlower()
    {
        if (GameTimeSlower != null)
        {
            GameTimeSlower();
        }
    }

    public virtual void OnGameTimeFaster()
    {
        if (GameTimeFaster != null)
        {
            GameTimeFaster();
        }
    }

    public virtual void OnOuitPanelOpen()
    {
        if (OnQuitPanelOpened != null)
        {
            OnQuitPanelOpened();
        }
    }

    public void PauseGame()
    {
        _pausedInfo.SetActive(true);
    }

    public void ResumeGame()
    {
        _pausedInfo.SetActive(false);
    }
}
