// Stand-in for Photon PUN (Photon.MonoBehaviour, Photon.PunBehaviour): the bases of the networked scripts; the callbacks are empty virtuals that PhotonNetwork calls by name.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectionFail(DisconnectCause cause)
        {
        }

        public virtual void OnDisconnectedFromPhoton()
        {
        }

        public virtual void OnJoinedLobby()
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
        }

        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
        }

        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
        }
    }
}
