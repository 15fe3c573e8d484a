// Stand-in for Photon PUN (PhotonPlayer, RoomInfo, Room, RoomOptions, ServerSettings): players and rooms hold their name and custom properties; nothing is sent to a server.
using ExitGames.Client.Photon;
using UnityEngine;

public class PhotonPlayer
{
    internal PhotonPlayer(string name)
    {
        this.name = name;
        customProperties = new Hashtable();
    }

    public string name { get; set; }

    // The actor number the room gives the player.
    public int ID { get; internal set; }

    public Hashtable customProperties { get; private set; }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        customProperties.Merge(propertiesToSet);
    }

    public override string ToString()
    {
        return "'" + name + "'";
    }
}

public class RoomInfo
{
    protected RoomInfo(string roomName)
    {
        name = roomName;
        visible = true;
        customProperties = new Hashtable();
    }

    public string name { get; private set; }

    public bool visible { get; set; }

    public Hashtable customProperties { get; private set; }
}

public class Room : RoomInfo
{
    internal Room(string roomName) : base(roomName)
    {
    }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        customProperties.Merge(propertiesToSet);
    }
}

public class RoomOptions
{
    public bool isVisible = true;
    public bool isOpen = true;
    public int maxPlayers;
}

public class ServerSettings : ScriptableObject
{
    public string ServerAddress = string.Empty;
}
