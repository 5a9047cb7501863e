/*
 * Receives real-time multiplayer callbacks from Google Play Games and forwards them to an optional
 * MultiPlayerListener, translating participant lists and decoding message payloads on the way.
 * Callers assign googlePlay and mpListener after construction; when either is null, the matching
 * callback does nothing with it.
 */
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

public class GooglePlayRealTime : RealTimeMultiplayerListener
{

	public List<Participant> inGameParticipants;
	public GooglePlayServices googlePlay;
	public MultiPlayerListener mpListener;
	private DataWrapper dataWrapper;

	public GooglePlayRealTime()
	{
		dataWrapper = new DataWrapper ();
		inGameParticipants = new List<Participant>();
	}

	public void OnRoomSetupProgress(float percent)
	{
		if (mpListener != null) {
			mpListener.SetupRoom (percent);
		}
	}

	/* This method gets called when the client is connected to the room.
	 */
	public void OnRoomConnected (bool success)
	{
		// Without googlePlay the participant list from an earlier connection, or the empty one
		// from the constructor, is reused.
		if (googlePlay != null)
		{
			inGameParticipants = googlePlay.GetAllPlayers ();
		}

        Dictionary<string,string> pDict = new Dictionary<string, string> ();
		foreach (Participant p in inGameParticipants) 
		{
			// Dictionary.Add throws on a repeated ParticipantId, so two participants with one id
			// would abort the callback before mpListener is told.
			pDict.Add (p.ParticipantId, p.DisplayName);
		}
        if (mpListener != null)
        {
            mpListener.RoomConnected (success, pDict);
        }
	}

	public void OnLeftRoom ()
	{
		// Cleared even without a listener, so a later OnRoomConnected with no googlePlay reports
		// an empty room.
		inGameParticipants.Clear ();
        if (mpListener != null)
        {
            mpListener.LeaveRoom();
        }
    }

    public void OnPeersConnected(string[] participantIds)
    {
    }

    public void OnPeersDisconnected(string[] participantIds)
    {
        if (mpListener != null)
        {
            mpListener.OnPeerDisconnect(participantIds);
        }
    }

    public void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data)
	{
		if (mpListener != null) {
			// Reliable and unreliable messages are forwarded alike, since isReliable is ignored.
			mpListener.UpdateRecieved(senderId, dataWrapper.UnwrapData(data));
		}
	}
}
