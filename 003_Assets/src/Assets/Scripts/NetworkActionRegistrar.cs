/*
 * Forwards actions picked on spectator clients to the master client, where the teacher side
 * registers them as forced events. RegisterAction does nothing unless this client is a spectator,
 * and the RPC handler acts only when the receiving client is the teacher.
 */
using UnityEngine;

namespace Assets.Scripts
{
    using Actions;

    public struct NetworkAction
    {
        public readonly ExecutableAction ExecutableAction;

        public NetworkAction(ExecutableAction execAction)
        {
            ExecutableAction = execAction;
        }
    }

    public class NetworkActionRegistrar : MonoBehaviour
    {
        public void RegisterAction(ExecutableAction execAction)
        {
            if (KarmaNetwork.IsSpectator)
            {
                gameObject.GetPhotonView().RPC("OnActionRegistered", PhotonTargets.MasterClient, new NetworkAction(execAction));
            }
        }

        [RPC]
        void OnActionRegistered(NetworkAction action)
        {
            var execAction = action.ExecutableAction;
            // An action whose actor is a moving student is dropped rather than queued. Actors that
            // are not students always pass.
            if (KarmaNetwork.IsTeacher)
            {
                var student = execAction.Actor as StudentAvatar;
                if (student == null || !student.IsMoving)
                {
                    execAction.IsForced = true;
                    KarmaManagers.EventManager.Register(null, execAction, false);
                }
            }
        }
    }
}
