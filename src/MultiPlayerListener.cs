using System.Collections.Generic;

/// <summary>
/// What GooglePlayRealTime forwards the room's events to.
/// </summary>
public interface MultiPlayerListener {
	void SetupRoom (float percent);
	void RoomConnected (bool success, Dictionary<string, string> participants);
	void LeaveRoom ();
	void OnPeerDisconnect (string[] participantIds);
	void UpdateRecieved (string senderId, float data);
}
