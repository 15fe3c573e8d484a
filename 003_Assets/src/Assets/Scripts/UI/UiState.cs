namespace Assets.Scripts.UI
{
    /// <summary>
    /// States of the multiplayer menu view, set through MultiplayerMenuView.SetState.
    /// </summary>
    public enum UiState
    {
        Connecting,
        RetryingConnection,
        Menu,
        RoomName,
        CreatingRoom,
        UpdatingGamesList,
        ListGames,
    }
}
