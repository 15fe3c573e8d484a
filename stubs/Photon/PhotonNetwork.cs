// Stand-in for Photon PUN (PhotonNetwork): no game server here; a connection attempt fails on the next frame (OnFailedToConnectToPhoton, then OnDisconnectedFromPhoton, sent to the scripts as PUN sends its messages), no room is ever joined, and what the scripts do without a connection runs locally as in PUN's offline mode.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected
}

public enum PeerState
{
    PeerCreated,
    ConnectingToMasterserver,
    Disconnected
}

public enum DisconnectCause
{
    ExceptionOnConnect
}

public class TypedLobby
{
}

public static class PhotonNetwork
{
    private static PeerState _peerState = PeerState.PeerCreated;
    private static ServerSettings _serverSettings;
    private static readonly PhotonPlayer LocalPlayer = new PhotonPlayer(string.Empty);

    public static PeerState connectionStateDetailed
    {
        get { return _peerState; }
    }

    public static ConnectionState connectionState
    {
        get { return _peerState == PeerState.ConnectingToMasterserver ? ConnectionState.Connecting : ConnectionState.Disconnected; }
    }

    public static bool connected
    {
        // Never true here, since connectionState never reports Connected; in PUN it turns true
        // once the client reaches a server.
        get { return connectionState == ConnectionState.Connected; }
    }

    public static ServerSettings PhotonServerSettings
    {
        get { return _serverSettings ?? (_serverSettings = new ServerSettings()); }
    }

    public static PhotonPlayer player
    {
        get { return LocalPlayer; }
    }

    public static string playerName
    {
        get { return LocalPlayer.name; }
        set { LocalPlayer.name = value; }
    }

    // With no server no room is ever joined.
    public static Room room
    {
        get { return null; }
    }

    public static bool inRoom
    {
        get { return room != null; }
    }

    // The local client is alone and acts as master, as in PUN's offline mode.
    public static bool isMasterClient
    {
        get { return true; }
    }

    public static PhotonPlayer[] playerList
    {
        get { return new[] { LocalPlayer }; }
    }

    public static PhotonPlayer[] otherPlayers
    {
        get { return new PhotonPlayer[0]; }
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (_peerState == PeerState.ConnectingToMasterserver)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + _peerState);
            return false;
        }
        _peerState = PeerState.ConnectingToMasterserver;
        PhotonHandler.FailConnectionLater();
        return true;
    }

    internal static void ConnectionFailed()
    {
        if (_peerState != PeerState.ConnectingToMasterserver) return;
        Debug.LogWarning("Connect to '" + PhotonServerSettings.ServerAddress + "' failed: " + DisconnectCause.ExceptionOnConnect);
        _peerState = PeerState.Disconnected;
        SendMonoMessage("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
        SendMonoMessage("OnDisconnectedFromPhoton");
    }

    public static void Disconnect()
    {
        if (_peerState != PeerState.ConnectingToMasterserver) return;
        _peerState = PeerState.Disconnected;
        SendMonoMessage("OnDisconnectedFromPhoton");
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        Debug.LogError("CreateRoom failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
        return false;
    }

    public static bool JoinRoom(string roomName)
    {
        Debug.LogError("JoinRoom failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
        return false;
    }

    public static bool LeaveRoom()
    {
        Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + connectionStateDetailed);
        return false;
    }

    public static RoomInfo[] GetRoomList()
    {
        return new RoomInfo[0];
    }

    public static void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    /// <summary>
    /// Unlike PUN, which refuses with an error when not connected and not in offline mode, this
    /// always instantiates locally and ignores group; position and rotation are set only after
    /// Object.Instantiate, so the new object's Awake and OnEnable see the prefab's own placement.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        var prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)");
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        go.transform.position = position;
        go.transform.rotation = rotation;
        return go;
    }

    public static void Destroy(GameObject targetGo)
    {
        Object.Destroy(targetGo);
    }

    // As PUN: every script that has a method of that name gets it called (parameters passed if it takes them).
    private static void SendMonoMessage(string methodName, params object[] parameters)
    {
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            foreach (var method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name != methodName) continue;
                int count = method.GetParameters().Length;
                if (count == 0) method.Invoke(behaviour, null);
                else if (count == parameters.Length) method.Invoke(behaviour, parameters);
                else continue;
                break;
            }
        }
    }
}

// The hidden object that lets a connection attempt fail on a later frame.
internal class PhotonHandler : MonoBehaviour
{
    private static PhotonHandler _instance;
    private int _attemptFrame = -1;

    internal static void FailConnectionLater()
    {
        if (_instance == null)
        {
            var go = new GameObject("PhotonMono");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<PhotonHandler>();
        }
        _instance._attemptFrame = Time.frameCount;
    }

    private void Update()
    {
        // A call on frame 10 fails in the Update of frame 11, never in the same frame as
        // ConnectUsingSettings; PUN instead opens a real connection.
        if (_attemptFrame < 0 || Time.frameCount <= _attemptFrame) return;
        _attemptFrame = -1;
        PhotonNetwork.ConnectionFailed();
    }
}
