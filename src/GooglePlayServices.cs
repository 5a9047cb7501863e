using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Wraps the Google Play Games plugin's real-time multiplayer calls.
/// </summary>
public class GooglePlayServices {

	private const uint OPPONENTS = 1;

	/// <summary>
	/// Starts a quick match against one opponent; the room reports to the listener.
	/// </summary>
	public void StartQuickMatch (RealTimeMultiplayerListener listener) {
		PlayGamesPlatform.Instance.RealTime.CreateQuickGame (OPPONENTS, OPPONENTS, 0, listener);
	}

	public List<Participant> GetAllPlayers () {
		return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants ();
	}

	public void LeaveRoom () {
		PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
	}
}
