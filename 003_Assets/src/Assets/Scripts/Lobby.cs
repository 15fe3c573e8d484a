using Assets.Scripts.Managers;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Screen = UnityEngine.Screen;

namespace Assets.Scripts
{
    /// <summary>
    /// A lobby scene behaviour
    /// </summary>
    public class Lobby : Photon.PunBehaviour
    {
        private ChatRelay _chatRelay;

        LobbyView _lobbyView;

        /// <summary>
        /// Requires a scene object named "ChatRelay" with a ChatRelay component.
        /// </summary>
        private void Awake()
        {
            var userInfo = InterLevelData.AppConfig;
            _chatRelay = GameObject.Find("ChatRelay").GetComponent<ChatRelay>();
            _chatRelay.PlayerName = userInfo.UserInfo.Name;
            if (KarmaNetwork.IsTeacher)
            {
                // Students already waiting in the lobby are told the teacher has arrived. Making
                // the room visible lets new players find it in the room list.
                gameObject.GetPhotonView().RPC("MasterClientEnteredLobby", PhotonTargets.Others);
                //allow entering lobby
                PhotonNetwork.room.visible = true;
            }
        }

        void Start()
        {
            _lobbyView = new LobbyView(GameObject.Find("LobbyUi"), KarmaNetwork.IsTeacher);
            _lobbyView.OnStartClicked += OnStartButtonClicked;
            // The message type passed by the view is ignored; every lobby message is sent as plain
            // chat with false.
            _lobbyView.OnChatSend += (msg, type) => _chatRelay.SendChat(msg, false, MessageType.Chat);
            _lobbyView.OnBackClicked += OnBackClicked;
            _chatRelay.OnChatReceived += _lobbyView.OnChatReceived;
            // Players already in the room are listed here. Later joins arrive through
            // OnPhotonPlayerConnected.
            foreach (var player in PhotonNetwork.playerList)
            {
                _lobbyView.AddPlayerName(player);
            }
        }

        void OnBackClicked()
        {
            InterLevelData.ShowGames = true;
            // The flag is set before leaving, for the multiplayer menu scene to read.
            PhotonNetwork.LeaveRoom();
            SceneManager.LoadScene("MultiplayerMenuScene");
        }

        [RPC]
        /// <summary>
        /// Called when the teacher enters the lobby to "wake up" students
        /// </summary>
        private void MasterClientEnteredLobby()
        {
            _lobbyView.OnMasterEnteredLobby();
        }

        public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
            _lobbyView.AddPlayerName(newPlayer);
        }

        public override void OnPhotonPlayerDisconnected(PhotonPlayer leavingPlayer)
        {
            _lobbyView.RemovePlayerName(leavingPlayer);
        }

        /// <summary>
        /// Called when the master client leaves the Room, before OnLeftRoom
        /// </summary>
        /// <remarks>
        /// When this is called, the current master is still the One who left the Room.
        /// 
        /// This callback is also invoked on the player who is leaving and the one switching to the new master client. 
        /// When creating a room, the creator is the master to begin with. When they leave the callback will be invoked.
        /// As no one else can be master, they won't get the callback for the switch but also for leaving (if no switch was needed).
        /// </remarks>
        /// <param name="newMasterClient">New master client.</param>
        public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
            // Any master switch is treated as the teacher leaving the lobby.
            _lobbyView.OnMasterLeft();
        }

        void OnStartButtonClicked()
        {
            // Sent to All, sender included, so every client, the teacher too, loads the game with
            // the teacher's Kinect mode.
            gameObject.GetPhotonView().RPC("OnStartClickRemote", PhotonTargets.All,
               InterLevelData.KinectMode);
        }

        [RPC]
        void OnStartClickRemote(bool kinectMode)
        {
            InterLevelData.KinectMode = kinectMode;
            // Runs on every client, so each client sets KinectMode from the sender's value before
            // loading.
            KarmaNetwork.LoadLevel("GameScene");
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                _lobbyView.OnPressedEnter();
            }
        }
    }
}
