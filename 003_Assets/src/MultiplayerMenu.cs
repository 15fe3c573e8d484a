/*
 * Drives the multiplayer lobby screen. It connects to Photon, wires the view's buttons to room
 * creation, room listing and logout, and sends a joined room to the right scene. Start subscribes
 * to the view events and then either runs the retrying connect loop or, when a connection already
 * exists, goes straight to the menu state through OnJoinedLobby. Creating a room sets IsPlayer
 * true, while joining from the list sets it false. Settings reach the next scene through
 * InterLevelData.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using Newtonsoft.Json;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

public class MultiplayerMenu : Photon.PunBehaviour
{
    public GameObject Canvas;

    private MultiplayerMenuView _multiplayerMenuView;
    private ApplicationConfig _appConfig;

    private void Awake()
    {
        // Read in Awake so that Start and every handler can use it. InterLevelData.AppConfig must
        // already be set when this scene loads, or Start throws on UserInfo.
        _appConfig = InterLevelData.AppConfig;
    }

    private void Start()
    {
        _multiplayerMenuView = GetComponent<MultiplayerMenuView>();
        _multiplayerMenuView.OnCreateClick += OnCreateRoomClicked;
        _multiplayerMenuView.OnJoinClick += OnJoinClicked;
        _multiplayerMenuView.OnRefreshClick += OnRefreshClicked;
        _multiplayerMenuView.OnRoomNameOkClick += OnRoomNameOkClicked;
        _multiplayerMenuView.OnRoomNameBackClick += OnRoomNameBackClicked;
        _multiplayerMenuView.SetLoggedInUser(_appConfig.UserInfo);
        _multiplayerMenuView.OnLogoutClick += OnLogoutClick;
        // Only a freshly created peer starts the connect loop. Any other state, such as a
        // connection carried over from another scene, is treated as already being in the lobby.
        if (!PhotonNetwork.connected && PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
        {
            StartCoroutine(ConnectCoroutine());
        }
        else
        {
            OnJoinedLobby();
        }
    }

    /// <summary>
    /// Repeats until connected. Each attempt waits up to ten seconds, and on timeout it disconnects
    /// and resets timer to 0. The retry wait then runs a full retryTimeout, with the status
    /// counting 0 to 9, before the next attempt.
    /// </summary>
    private IEnumerator ConnectCoroutine()
    {
        const float retryTimeout = 10f;
        float timer = 0;
        for (; ; )
        {
            KarmaNetwork.SetPunServerAddress(_appConfig.PunServerAddress);
            // The version string passed to Photon separates clients by game version.
            PhotonNetwork.ConnectUsingSettings("0.9");
            // The name is set only when empty, from the user's name and surname, so a name kept
            // from earlier is not overwritten.
            if (string.IsNullOrEmpty(PhotonNetwork.playerName))
            {
                PhotonNetwork.playerName = string.Format("{0} {1}", _appConfig.UserInfo.Name, _appConfig.UserInfo.Surname);
            }
            _multiplayerMenuView.SetStatusText(Localizer.Instance.GetString(StringId.KR_STR_CONNECTING) + "...");
            _multiplayerMenuView.SetState(UiState.Connecting);
            while (!PhotonNetwork.connected)
            {
                timer += Time.deltaTime;
                if (timer > 10f)
                {
                    timer = 0;
                    PhotonNetwork.Disconnect();
                    break;
                }
                yield return null;
            }
            // A timed-out or still-pending attempt leads to the retry wait. Any state other than
            // Connected is only logged, and the loop tries again at once.
            if (PhotonNetwork.connectionState == ConnectionState.Disconnected
                || PhotonNetwork.connectionState == ConnectionState.Connecting)
            {
                _multiplayerMenuView.SetState(UiState.RetryingConnection);
                while (timer < retryTimeout)
                {
                    timer += Time.deltaTime;
                    _multiplayerMenuView.SetStatusText(Localizer.Instance.GetString(StringId.KR_STR_RETRYING_CONNECTION) + "... (" +
                                                       Mathf.FloorToInt(timer) + ")");
                    yield return null;
                }
                timer = 0;
            }
            else if (PhotonNetwork.connectionState == ConnectionState.Connected)
            {
                break;
            }
            else
            {
                Debug.LogError("Invalid connectionState : " + PhotonNetwork.connectionState);
            }
        }
    }

    public override void OnJoinedLobby()
    {
        // Links the Photon player to the application user id before the menu becomes usable.
        KarmaNetwork.SetId(PhotonNetwork.player, InterLevelData.AppConfig.UserInfo.Id);
        _multiplayerMenuView.SetState(UiState.Menu);
    }

    public override void OnJoinedRoom()
    {
        // Spectators load the scene named in the room properties, except that the scenario editor
        // is swapped for LobbyScene. GameId falls back to -1 when the room has no such property.
        // Everyone else opens the scenario editor.
        if (KarmaNetwork.IsSpectator)
        {
            string sceneName = KarmaNetwork.GetCurrentRoomProp("SceneName") as string;
            if (sceneName == "ScenarioEditScene")
            {
                sceneName = "LobbyScene";
            }
            object gameId = KarmaNetwork.GetCurrentRoomProp("GameId");
            int gId = -1;
            if (gameId != null)
            {
                gId = (int)gameId;
            }
            InterLevelData.GameId = gId;
            KarmaNetwork.LoadLevel(sceneName);
        }
        else
        {
            KarmaNetwork.LoadLevel("ScenarioEditScene");
        }
    }

    private void OnCreateRoomClicked()
    {
        _multiplayerMenuView.SetState(UiState.RoomName);
    }

    private void OnRoomNameOkClicked(string roomName)
    {
        _multiplayerMenuView.SetState(UiState.CreatingRoom);

        // The room allows up to 10 players, is open to join, and is not visible in the lobby list.
        var roomCreated = PhotonNetwork.CreateRoom(
            roomName,
            new RoomOptions
            {
                maxPlayers = 10,
                isVisible = false,
                isOpen = true
            },
            null);
        if (roomCreated)
        {
            Debug.Log("created room");
        }
        else
        {
            Debug.LogError("Creating room failed");
        }
        // These are set whatever CreateRoom returns. The scene change itself happens in
        // OnJoinedRoom once Photon confirms the room.
        InterLevelData.AppConfig = _appConfig;
        InterLevelData.IsPlayer = true;
    }

    private void OnRoomNameBackClicked()
    {
        _multiplayerMenuView.SetState(UiState.Menu);
    }

    private void OnLogoutClick()
    {
        PhotonNetwork.Disconnect();
        KarmaNetwork.LoadLevel("MainMenuScene");
    }

    public void OnJoinClicked()
    {
        StartCoroutine(SetOnlineGames(_appConfig.UserInfo.Id));
    }

    private void OnRefreshClicked()
    {
        _multiplayerMenuView.SetState(UiState.UpdatingGamesList);
        StartCoroutine(SetOnlineGames(_appConfig.UserInfo.Id));
    }

    /// <summary>
    /// Waits one frame, then builds the join list from Photon's cached room list, keeping only
    /// visible rooms by name. Pressing a join button stores the config, sets IsPlayer false, stores
    /// the entry's info id as GameId and joins that room by name.
    /// </summary>
    private IEnumerator SetOnlineGames(string uid)
    {
        bool quickSet = false;
        bool gameResultSuccesful = true;
        OnlineGamesResult gameResult = null;
        yield return null;
        quickSet = true;
        var gameInfos = new List<GameInfo>();
        var rooms = PhotonNetwork.GetRoomList();
        if (rooms.Length > 0)
        {
            foreach (var room in rooms.Where(x => x.visible))
            {
                gameInfos.Add(new GameInfo{RoomName = room.name});
            }
        }
        gameResult = new OnlineGamesResult(gameInfos);
        _multiplayerMenuView.SetState(UiState.ListGames);

        if (quickSet || gameResultSuccesful)
        {
            if (gameResult.OnlineGames.Count == 0)
            {
                _multiplayerMenuView.SetStatusText(Localizer.Instance.GetString(StringId.KR_STR_NO_SESSION_FOUND));
            }
            else
            {
                _multiplayerMenuView.SetStatusText(string.Empty);
                foreach (GameInfo gameInfo in gameResult.OnlineGames)
                {
                    _multiplayerMenuView.SetJoinButton(gameInfo.RoomName, uid, gameInfo.GameInfoId, (roomName, usrId, infId) =>
                    {
                        InterLevelData.AppConfig = _appConfig;
                        InterLevelData.IsPlayer = false;
                        InterLevelData.GameId = infId;
                        PhotonNetwork.JoinRoom(roomName);
                    });
                }
            }
        }
        else
        {
            var errorMessage = Localizer.Instance.GetString(StringId.KR_STR_ERROR) + ": " + gameResult.Error;
            _multiplayerMenuView.SetStatusText(errorMessage);
        }
    }

    /// <summary>
    /// Shows the disconnect cause in the shared disconnect dialog.
    /// </summary>
    public override void OnConnectionFail(DisconnectCause cause)
    {
        DisconnectHandlerView.Show(cause.ToString());
    }
}
