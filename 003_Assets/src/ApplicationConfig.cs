/*
 * Holds the game's configuration in plain settable properties: mode switches, logging, network
 * addresses and the nested user, game, UI and level settings.
 */
using Assets.Scripts;
using Assets.Scripts.Managers;
using UnityEngine;

/// <summary>
/// Contains basic controller for configuration of game.
/// </summary>
public class ApplicationConfig
{
	public bool IsolatedEnvironment { get; set; }
	public bool AutoSetResolution { get; set; }
    public bool KinectMode { get; set; }
    public bool OnlineMode { get; set; }
    public bool EnableVideoLog { get; set; }
    public string ApiIp { get; set; }
    public bool EnableLogging { get; set; }
    /// <summary>
    /// Stored as a long; the unit is not fixed by this class.
    /// </summary>
    public long SnapshotInterval { get; set; }
    public UserInfo UserInfo { get; set; }
    public GameConfig GameConfig { get; set; }
    public UIConfig UiConfig { get; set; }
    public LevelInfos LevelInfos { get; set; }
    // photon server address and port
    public string PunServerAddress { get; set; }
    public string VideoStreamAddress { get; set; }
}
