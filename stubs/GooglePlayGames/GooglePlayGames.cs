// Plain stand-in for the Google Play Games plugin and its real-time multiplayer servers: no
// network is reached. A quick match reports its setup, then connects the local player with one
// stand-in opponent, whose messages and leaving the host program (example/) acts out.
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public interface RealTimeMultiplayerListener
	{
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public class Participant
	{
		public string ParticipantId { get; }
		public string DisplayName { get; }
		public Participant(string id, string displayName) { ParticipantId = id; DisplayName = displayName; }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public RealTimeClient RealTime { get; } = new RealTimeClient();
	}

	public class RealTimeClient
	{
		static readonly Participant self = new Participant("p_1", "You");
		static readonly Participant opponent = new Participant("p_2", "Opponent");
		readonly List<Participant> room = new List<Participant>();
		RealTimeMultiplayerListener listener;

		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
		{
			this.listener = listener;
			foreach (float percent in new[] { 20f, 60f, 100f }) listener.OnRoomSetupProgress(percent);
			room.Clear();
			room.Add(self);
			room.Add(opponent);
			listener.OnRoomConnected(true);
		}

		public List<Participant> GetConnectedParticipants() => new List<Participant>(room);

		public void LeaveRoom()
		{
			if (listener == null) return;
			room.Clear();
			RealTimeMultiplayerListener left = listener;
			listener = null;
			left.OnLeftRoom();
		}

		/// <summary>The stand-in opponent sends bytes to this player.</summary>
		public void OpponentSends(byte[] data)
		{
			if (room.Contains(opponent)) listener.OnRealTimeMessageReceived(false, opponent.ParticipantId, data);
		}

		/// <summary>The stand-in opponent leaves the room.</summary>
		public void OpponentLeaves()
		{
			if (!room.Remove(opponent)) return;
			listener.OnPeersDisconnected(new[] { opponent.ParticipantId });
		}
	}
}
