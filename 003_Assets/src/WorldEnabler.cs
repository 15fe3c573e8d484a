/*
 * Decides how the World starts in this session and, on the teacher's client, tracks how many
 * spectators still have to load before the lecture may begin. Offline or outside a room, it
 * initializes and enables the world at once. A spectator announces itself to the master client by
 * RPC. The master replies with setup RPCs, and once the spectator reports loaded, the master
 * updates the count and enables that spectator's SpecWorld. Players joining or leaving before the
 * lecture starts adjust the count.
 */
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;

public class WorldEnabler : Photon.PunBehaviour
{
    private int _unreadySpecCount;
    private readonly HashSet<PhotonPlayer> _loadedSpecs = new HashSet<PhotonPlayer>();
    private World _world;
    private PhotonView _photonView;
    private int _gameInfoId;

    private void Awake()
    {
        _gameInfoId = InterLevelData.GameId;
        // Both branches find World and remove KinectWorld. Kinect mode also creates the Kinect
        // controller on non-spectators when none exists yet.
        if (InterLevelData.KinectMode)
        {
            _world = GameObject.Find("World").GetComponent<World>();
            Destroy(GetComponent<KinectWorld>());
            if (!KarmaNetwork.IsSpectator && KinectManager.Instance == null)
            {
                Instantiate(KarmaResources.Load<GameObject>(PrefabType.KinectController));
            }
        }
        else
        {
            _world = GameObject.Find("World").GetComponent<World>();
            Destroy(GetComponent<KinectWorld>());
        }
        KarmaManagers.World = _world;
        
        // Outside a networked room the spectator component is removed and the world runs locally
        // with no readiness tracking.
        if (!KarmaNetwork.IsConnected || PhotonNetwork.room == null)
        {
            Destroy(GetComponent<SpecWorld>());
            _world.Init();
            _world.enabled = true;
            return;
        }
        _photonView = gameObject.GetPhotonView();
        if (KarmaNetwork.IsSpectator)
        {
            //i am spec. send RPC to master
            _photonView.RPC("OnSpecConnected", PhotonTargets.MasterClient, PhotonNetwork.player);
        }
        else if (KarmaNetwork.IsTeacher)
        {
            KarmaNetwork.SetActiveSpec(PhotonNetwork.player, false);
            // Every other player in the room counts as unready. With 4 players the count is 3, so
            // IsSpecsReady is true only when the teacher is alone.
            _unreadySpecCount = PhotonNetwork.playerList.Length - 1;
            _world.Init();
            _world.IsSpecsReady = _unreadySpecCount == 0;
            _world.enabled = true;
        }
        // Runs for every networked client, spectator or teacher, after setup.
        KarmaTime.Time = 0;
    }

    [RPC]
    void OnSpecConnected(PhotonPlayer connectedSpec)
    {
        _photonView.RPC("SpecInitPoke", connectedSpec, _world.UnityGameState.Scenario.Name, _gameInfoId);

        // Spectators who arrive after the lecture has started are marked inactive and do not get
        // the interaction setup.
        if (!_world.IsLectureStarted)
        {
            KarmaNetwork.SetActiveSpec(connectedSpec, true);
            _photonView.RPC("SpecInitInteraction", connectedSpec);
        }
        else
        {
            KarmaNetwork.SetActiveSpec(connectedSpec, false);
        }
    }

    [RPC]
    void OnSpecLoaded(PhotonPlayer player, bool succ)
    {
        Debug.Log("spec ready. count : " + _unreadySpecCount);
        _loadedSpecs.Add(player);
        // Comparing with <= 0 keeps IsSpecsReady true even if extra load reports push the count
        // below zero.
        _unreadySpecCount -= 1;
        _world.IsSpecsReady = _unreadySpecCount <= 0;
        _world.OnSpecLoaded(player);
        _photonView.RPC("SpecEnable", player);
    }

    [RPC]
    void SpecEnable()
    {
        var world = GameObject.Find("World").GetComponent<SpecWorld>();
        world.enabled = true;
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        if (PhotonNetwork.isMasterClient && !_world.IsLectureStarted)
        {
            _unreadySpecCount += 1;
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        if (PhotonNetwork.isMasterClient && !_world.IsLectureStarted)
        {
            // A player who already reported loaded was taken off the count at that time. Remove
            // returns false for a player still unready, and only then is the count lowered here.
            if (!_loadedSpecs.Remove(player))
            {
                _unreadySpecCount -= 1;
            }
            _world.IsSpecsReady = _unreadySpecCount <= 0;
        }
    }
}
