/*
 * Keeps the shared menu chat state: one message history and an online-user count, both static,
 * plus a per-instance joined flag. The history starts with a localized welcome message. Join
 * connects through NetworkManager once. SendMessage filters text through DirtyWordService before
 * PlayerFactory sends it. IncomingMessage appends to the history, and the constructor and
 * UpdateChat copy ConnectedPlayers into the shared count.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.Utils.Network;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.World.Players
{
	public class ChatManager
	{
		private static readonly object WriteToLogSynkObject;

		private readonly OnlineServerInformation onlineServerInformation;

		public static List<ChatMessage> ChatMessages
		{
			get;
			private set;
		}

		public static int OnlineUsersCount
		{
			get;
			private set;
		}

		public bool IsJoined
		{
			get;
			private set;
		}

		static ChatManager()
		{
			ChatManager.WriteToLogSynkObject = new object();
			ChatManager.ChatMessages = new List<ChatMessage>
			{
				new ChatMessage
				{
					Message = LocalizationManager.ToLocalizedString(LocalizationKey.WelcomeChatMessage),
					UserId = 0,
					UserName = "CHAOS"
				}
			};
			ChatManager.OnlineUsersCount = 0;
		}

		/// <summary>
		/// A null server leaves the shared count as it was, and Join will then never connect.
		/// </summary>
		public ChatManager(OnlineServerInformation onlineServerInformation)
		{
			this.onlineServerInformation = onlineServerInformation;
			if (onlineServerInformation != null)
			{
				ChatManager.OnlineUsersCount = onlineServerInformation.ConnectedPlayers;
			}
		}

		public void IncomingMessage(string userName, string message)
		{
			// The lock is taken on the list object itself, so other code reading ChatMessages is
			// only covered if it locks the same list.
			lock (ChatManager.ChatMessages)
			{
				ChatManager.ChatMessages.Add(new ChatMessage
				{
					Message = message,
					UserName = userName
				});
				if (AutoLoadedServer.IsAutoLoadedServer)
				{
					this.LogMessage(userName, message);
				}
			}
		}

		public void Join()
		{
			// Nothing happens when there is no server info, when already joined, or when
			// Network.isClient is already true.
			if (this.onlineServerInformation != null && !this.IsJoined && !Network.isClient)
			{
				NetworkManager.Connect(this.onlineServerInformation);
				this.IsJoined = true;
			}
		}

		public void Leave()
		{
			if (this.IsJoined)
			{
				Network.Disconnect();
				this.IsJoined = false;
			}
		}

		public void SendMessage(string message)
		{
			// When not joined, the message is dropped silently.
			if (this.IsJoined)
			{
				StoreKitBinding.LogEvent("SendChatMessage");
				message = DirtyWordService.ReplaceDirtyWords(message);
				PlayerFactory.SendMenuChatMessage(message);
			}
		}

		public void UpdateChat(OnlineServerInformation server)
		{
			// A null server is ignored and keeps the last count.
			if (server != null)
			{
				ChatManager.OnlineUsersCount = server.ConnectedPlayers;
			}
		}

		private void LogMessage(string userName, string message)
		{
		}
	}
}
