/*
 * The lobby UI is built once from named children of the given root. Button clicks and chat sends
 * are re-raised as this view's own events, so listeners subscribe to LobbyView and not to Unity
 * components. Player entries are kept in a dictionary keyed by PhotonPlayer, which makes adding a
 * player twice do nothing and removing an unknown player a no-op. The info text is shown to
 * students from the start, and to everyone once the master leaves.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Managers;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Scripts.UI
{
    /// <summary>
    /// View of the lobby scene over its "LobbyUi" object: the players in the room, the chat, the
    /// back button, and the start button that only the teacher gets.
    /// </summary>
    public class LobbyView
    {
        private readonly Transform _playerList;
        private readonly LobbyChatView _chatView;
        private readonly Text _infoText;
        private readonly Dictionary<PhotonPlayer, GameObject> _playerEntries = new Dictionary<PhotonPlayer, GameObject>();

        public event Action OnStartClicked;
        public event Action OnBackClicked;
        public event OnChatSend OnChatSend;

        public LobbyView(GameObject lobbyUi, bool isTeacher)
        {
            // InfoText and both buttons are dereferenced right away, so a root that lacks one of
            // them makes the constructor throw.
            _playerList = lobbyUi.transform.Find("PlayerList");
            _infoText = lobbyUi.transform.Find("InfoText").GetComponent<Text>();
            _chatView = lobbyUi.GetComponentInChildren<LobbyChatView>(true);
            // The lambda reads OnChatSend at send time, so subscribers added after construction
            // still get messages; with no subscriber the message is dropped.
            _chatView.OnChatSend += (msg, type) =>
            {
                if (OnChatSend != null) OnChatSend(msg, type);
            };

            var startButton = lobbyUi.transform.Find("StartButton").GetComponent<Button>();
            startButton.gameObject.SetActive(isTeacher);
            startButton.onClick.AddListener(() =>
            {
                if (OnStartClicked != null) OnStartClicked();
            });
            lobbyUi.transform.Find("BackButton").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (OnBackClicked != null) OnBackClicked();
            });

            // Students wait for the teacher to start the lecture.
            _infoText.gameObject.SetActive(!isTeacher);
            _infoText.text = Localizer.Instance.GetString(StringId.LobbyStartInfo);
        }

        public void AddPlayerName(PhotonPlayer player)
        {
            if (_playerEntries.ContainsKey(player))
                return;
            // The entry is parented under PlayerList without keeping its world position, so the
            // list places it.
            var entry = Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.LobbyPlayerEntry), _playerList, false);
            entry.GetComponentInChildren<Text>().text = player.name;
            _playerEntries.Add(player, entry);
        }

        public void RemovePlayerName(PhotonPlayer player)
        {
            GameObject entry;
            if (_playerEntries.TryGetValue(player, out entry))
            {
                Object.Destroy(entry);
                _playerEntries.Remove(player);
            }
        }

        public void OnChatReceived(string msg, Color color, MessageType type)
        {
            _chatView.ReceiveChat(msg, color, type);
        }

        public void OnPressedEnter()
        {
            _chatView.OnPressedEnter();
        }

        public void OnMasterEnteredLobby()
        {
            // Only the text changes and visibility is left as it is, so after OnMasterLeft the
            // text stays visible.
            _infoText.text = Localizer.Instance.GetString(StringId.LobbyStartInfo);
        }

        public void OnMasterLeft()
        {
            _infoText.gameObject.SetActive(true);
            _infoText.text = Localizer.Instance.GetString(StringId.TeacherLeftLobby);
        }
    }
}
