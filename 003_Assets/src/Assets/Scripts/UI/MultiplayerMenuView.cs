/*
 * Acts as the view of the multiplayer menu. It owns the buttons, room list and status text, and
 * reports user actions through public Action fields that a caller assigns. SetState hides every
 * element and then shows the set that belongs to one UiState, so screens change only through it.
 * Room entries are built from a button prefab loaded in Start, one per SetJoinButton call, and
 * ClearGamesList destroys them. Start must run before SetJoinButton, because the prefab is loaded
 * there.
 */
using UnityEngine;
using UnityEngine.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.UI
{
    public class MultiplayerMenuView : MonoBehaviour
    {
        /// <summary>
        /// These are invoked by the listeners wired in Start. Create, join, refresh and logout call
        /// theirs directly, so each must be assigned before its button is clicked.
        /// </summary>
        public Action OnCreateClick;
        public Action OnRefreshClick;
        public Action OnJoinClick;
        public Action OnLogoutClick;
        public Action<string> OnRoomNameOkClick;
        public Action OnRoomNameBackClick;

        public GameObject CreateGameButton;
        public GameObject JoinGameButton;
        public GameObject JoinButtonsMenu;
        public GameObject JoinButtonsParent;
        public GameObject RefreshButton;
        public GameObject BackButton;
        public GameObject LogoutButton;
        public GameObject CreatingRoomText;
        public GameObject LoggedInUserView;
        public GameObject RoomNameView;
        public GameObject RoomNameInputField;
        public GameObject RoomNameOkButton;
        public GameObject RoomNameBackButton;

        public GameObject RoomButtonPressedLoading;
        public Text LoginStatusText;

        private GameObject _buttonPrefab;
        /// <summary>
        /// Kept alongside the children of JoinButtonsParent so all room buttons can be disabled
        /// together when one is clicked.
        /// </summary>
        private readonly List<Button> _roomButtons = new List<Button>();

        void Start()
        {
            _buttonPrefab = KarmaResources.Load<GameObject>(PrefabType.Button);

            LogoutButton.GetComponent<Button>().onClick.AddListener(() => OnLogoutClick());
            CreateGameButton.GetComponent<Button>().onClick.AddListener(() => OnCreateClick());
            // GetComponentsInChildren with true also searches inactive children, and the first
            // Text found gets the label.
            CreateGameButton.GetComponentsInChildren<Text>(true)[0].text = Localizer.Instance.GetString(StringId.SinglePlayerCreateNewScenario);

            JoinGameButton.GetComponent<Button>().onClick.AddListener(() => JoinClicked());
            JoinGameButton.GetComponentsInChildren<Text>(true)[0].text = Localizer.Instance.GetString(StringId.MultiPlayerJoinGame);

            RefreshButton.GetComponent<Button>().onClick.AddListener(() => RefreshClicked());
            // Refresh starts hidden; only the ListGames state shows it.
            RefreshButton.SetActive(false);

            // Back returns to the Menu state without invoking any callback.
            BackButton.GetComponent<Button>().onClick.AddListener(() => SetState(UiState.Menu));

            CreatingRoomText.GetComponentsInChildren<Text>(true)[0].text = Localizer.Instance.GetString(StringId.MultiPlayerCreatingRoom);

            RoomButtonPressedLoading.SetActive(false);

            RoomNameInputField.GetComponentsInChildren<Text>(true)[0].text = Localizer.Instance.GetString(StringId.MultiPlayerRoomNamePlaceholder);
            RoomNameBackButton.GetComponentsInChildren<Text>(true)[0].text = Localizer.Instance.GetString(StringId.BackButton);
            RoomNameOkButton.GetComponentsInChildren<Text>(true)[0].text = Localizer.Instance.GetString(StringId.MultiPlayerRoomNameOk);

            RoomNameOkButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                // The OK and back callbacks are optional and are checked for null.
                if (OnRoomNameOkClick != null)
                {
                    var inputField = RoomNameInputField.GetComponent<InputField>();
                    var roomName = inputField.text.Trim();

                    // A name made only of spaces trims to empty: the field is cleared and no
                    // callback is made. Example: "  Room 1 " is passed on as "Room 1".
                    if (roomName.Equals(string.Empty))
                    {
                        inputField.text = string.Empty;
                    }
                    else 
                    {
                        OnRoomNameOkClick(roomName);
                    }
                }
            });
            RoomNameBackButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                // The input is cleared before the callback, so the field is empty the next time it
                // is shown.
                RoomNameInputField.GetComponent<InputField>().text = string.Empty;
                if (OnRoomNameBackClick != null)
                    OnRoomNameBackClick();
            });

            // ShowGames works as a one-shot flag: it is reset here, and the games list opens
            // straight away.
            if (InterLevelData.ShowGames)
            {
                InterLevelData.ShowGames = false;
                JoinClicked();
            }
        }

        private void JoinClicked()
        {
            // Old entries are cleared before the state change and before OnJoinClick, so the
            // handler fills an empty list.
            ClearGamesList();
            SetState(UiState.ListGames);
            OnJoinClick();
        }

        private void RefreshClicked()
        {
            OnRefreshClick();
        }

        public void SetState(UiState state)
        {
            // Every element is hidden first, so each case names all it shows.
            // RoomButtonPressedLoading is not touched here.
            LoginStatusText.gameObject.SetActive(false);
            CreateGameButton.SetActive(false);
            JoinGameButton.SetActive(false);
            RefreshButton.SetActive(false);
            BackButton.SetActive(false);
            LogoutButton.SetActive(false);
            JoinButtonsMenu.SetActive(false);
            JoinButtonsParent.SetActive(false);
            CreatingRoomText.SetActive(false);
            LoggedInUserView.SetActive(false);
            RoomNameView.SetActive(false);

            switch (state)
            {
                case UiState.Connecting:
                    LoginStatusText.gameObject.SetActive(true);
                    break;
                case UiState.RetryingConnection:
                    LoginStatusText.gameObject.SetActive(true);
                    BackButton.SetActive(true);
                    break;
                case UiState.Menu:
                    LoggedInUserView.SetActive(true);
                    CreateGameButton.SetActive(true);
                    JoinGameButton.SetActive(true);
                    LogoutButton.SetActive(true);
                    break;
                case UiState.CreatingRoom:
                    LoggedInUserView.SetActive(true);
                    CreatingRoomText.SetActive(true);
                    break;
                case UiState.RoomName:
                    LoggedInUserView.SetActive(true);
                    RoomNameView.SetActive(true);
                    LogoutButton.SetActive(true);
                    break;
                case UiState.UpdatingGamesList:
                    LoggedInUserView.SetActive(true);
                    LoginStatusText.gameObject.SetActive(true);
                    BackButton.SetActive(true);
                    JoinButtonsMenu.SetActive(true);
                    JoinButtonsParent.SetActive(true);
                    // This state also empties the list and replaces the status text with the
                    // fetching message.
                    ClearGamesList();
                    SetStatusText(Localizer.Instance.GetString(StringId.MultiPlayerGetGamesList));
                    break;
                case UiState.ListGames:
                    LoggedInUserView.SetActive(true);
                    LoginStatusText.gameObject.SetActive(true);
                    BackButton.SetActive(true);
                    JoinButtonsMenu.SetActive(true);
                    JoinButtonsParent.SetActive(true);
                    RefreshButton.SetActive(true);
                    break;
                default:
                    // A UiState without a case throws ArgumentOutOfRangeException after everything
                    // has already been hidden.
                    throw new ArgumentOutOfRangeException("state");
            }
        }

        public void SetStatusText(string text)
        {
            LoginStatusText.text = text;
        }

        public void SetLoggedInUser(UserInfo info)
        {
            // Requires a LoggedInUserView component on the LoggedInUserView object.
            this.LoggedInUserView.GetComponent<LoggedInUserView>().SetUser(info);
        }

        public void SetJoinButton(string roomName, string uid, int infoId, Action<string, string, int> onClick)
        {
            string finalName;
            // A trailing '%' marks a public room. roomName must be non-empty, since Last() throws
            // on an empty sequence. Example: "Lobby%" is shown as "Lobby" plus the localized
            // public word in brackets, and onClick receives "Lobby". Replace removes every '%',
            // not only the last one.
            if (roomName.Last() == '%')
            {
                roomName = roomName.Replace("%", string.Empty);
                finalName = roomName + " (" + Localizer.Instance.GetString(StringId.MultiPlayerRoomPublicName) + ")";
            }
            else
            {
                finalName = roomName;
            }

            // Adding an entry hides the status text, such as the fetching message.
            LoginStatusText.gameObject.SetActive(false);
            var button = Instantiate(_buttonPrefab);
            _roomButtons.Add(button.GetComponent<Button>());
            button.GetComponentInChildren<Text>().text = finalName;
            // Passing false keeps the prefab's local layout values under the new parent instead of
            // preserving its world position.
            button.transform.SetParent(JoinButtonsParent.transform, false);
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                // All room buttons are disabled and the loader is shown before onClick runs, so no
                // other room can be picked while one is being joined.
                foreach (var roomButton in _roomButtons)
                {
                    roomButton.interactable = false;
                }

                RoomButtonPressedLoading.gameObject.SetActive(true);

                onClick(roomName, uid, infoId);
                PlayButtonSound.PlaySound1Static();
            });
        }

        private void ClearGamesList()
        {
            foreach (Transform child in JoinButtonsParent.transform)
            {
                // Destroy is deferred to the end of the frame, so the children still exist during
                // the current one; the list is cleared at once.
                Destroy(child.gameObject);
            }
            _roomButtons.Clear();
        }
    }
}
