/*
 * Sends chat lines to every client through this object's PhotonView and raises OnChatReceived when
 * the "Chat" RPC arrives, including on the sending client. Awake must run before SendChat, since
 * SendChat uses the PhotonView that Awake caches.
 */
using System;
using Assets.Scripts.UI;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public class ChatRelay : MonoBehaviour, IChatRelay
	{
		[RPC]
		private void Chat(string playerName, string msg, int messageType, PhotonMessageInfo mi)
		{
			if (OnChatReceived != null)
			{
				Color col = Color.black;
				// A sender name equal to the localized system chat name marks a system line, which
				// is shown in dark red instead of black.
				if (playerName == Localizer.Instance.GetString(StringId.SystemChatName))
				{
					col = new Color(0.5f, 0, 0);
				}

				OnChatReceived(playerName + ": " + msg, col, (MessageType)messageType);
			}
		}

		public Action<string> SendChatRpc { get; set; }

		public string PlayerName { get; set; }

		public event OnChatReceived OnChatReceived;

		private PhotonView _photonView;

		private void Awake()
		{
			_photonView = gameObject.GetPhotonView();
		}

		public void SendChat(string msg, bool isSystemMessage, MessageType type)
		{
			Debug.Log("sending chat : " + msg);
			string playerName = PlayerName;
			if (isSystemMessage)
			{
				// System messages go out under the localized system name, so receivers can color
				// them.
				playerName = Localizer.Instance.GetString(StringId.SystemChatName);
			}

			_photonView.RPC("Chat", PhotonTargets.All, playerName, msg, (int)type);

		}

		private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
		}
	}
}
