using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a two-player match through GooglePlayRealTime: shows the room's progress, starts the game
/// when connected, pans the opponent's roads at the speed it sends, and ends the match when the
/// opponent leaves. Kept across scene loads.
/// </summary>
public class MultiplayerController : MonoSingleton<MultiplayerController>, MultiPlayerListener {

	public bool isActive;
	public GooglePlayServices googlePlay;
	private GooglePlayRealTime realTime;

	void Awake () {
		DontDestroyOnLoad (gameObject);
		googlePlay = new GooglePlayServices ();
		realTime = new GooglePlayRealTime ();
		realTime.googlePlay = googlePlay;
		realTime.mpListener = this;
	}

	/// <summary>
	/// The Multiplayer tap.
	/// </summary>
	public void StartMatch () {
		googlePlay.StartQuickMatch (realTime);
	}

	public void SetupRoom (float percent) {
		ShowNotice ("S E A R C H I N G   " + percent + "%");
	}

	public void RoomConnected (bool success, Dictionary<string, string> participants) {
		isActive = success;
		if (!success) {
			ShowNotice ("N O   M A T C H");
			return;
		}
		ShowNotice (string.Join ("  V S  ", participants.Values));
		StartCoroutine (StartMatchGame ());
	}

	/// <summary>
	/// The players' names stay up for a second before the game starts and hides them.
	/// </summary>
	IEnumerator StartMatchGame () {
		yield return new WaitForSeconds (1);
		GameManager.instance.StartGame ();
	}

	public void LeaveRoom () {
		isActive = false;
	}

	public void OnPeerDisconnect (string[] participantIds) {
		GameManager.instance.MultiplayerGameover ("- W I N N E R -");
	}

	public void UpdateRecieved (string senderId, float speed) {
		UIManager.instance.multiplayerPanel.GetComponent<MultiplayerProxy> ().SetMPPanspeed (speed);
	}

	private void ShowNotice (string notice) {
		Debug.Log (notice);
		UIManager.instance.ShowMultiplayerNotice (true, notice);
	}
}
