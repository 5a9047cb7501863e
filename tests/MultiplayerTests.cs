/*
 * Runs a quick match through the game's commands and checks the notice, the multiplayer panel, the
 * opponent's road speed and both ways a match ends. It then feeds GooglePlayRealTime callbacks
 * straight to a recording listener. The match tests boot with no stage seeded and start
 * matchmaking in the constructor; the real-time tests use no GameTest setup.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
	public MultiplayerTests()
	{
		Loaded();
		Do("multiplayer");
	}

	/// <summary>
	/// Only roads under active objects are found, because GetComponentsInChildren in this stub
	/// skips inactive ones.
	/// </summary>
	static PanningLoop[] Roads => Ui.multiplayerPanel.GetComponentsInChildren<PanningLoop>();

	[Fact]
	public void AQuickMatchNamesTheOpponentThenStartsTheGameWithTheMultiplayerPanel()
	{
		Assert.True(MultiplayerController.instance.isActive);
		Assert.Equal("You  V S  Opponent", Ui.multiplayerNoticeText.text);
		Assert.True(Ui.multiplayerNotice.activeSelf);
		// The match starts 1.1 s after the notice, on the portrait multiplayer panel.
		Engine.Run(1.1f);
		Assert.Equal(GameManager.GameState.INGAME, GameManager.instance.currentGameState);
		Assert.True(Ui.multiplayerPanel_PR.activeSelf);
		Assert.Same(Ui.multiplayerPanel_PR, Ui.multiplayerPanel);
	}

	[Fact]
	public void TheOpponentsSpeedPansThePanelsRoadsBackwardsAndRotateSwapsThePanel()
	{
		Do("wait 1.1", "opponent speed 0", "wait 3.5", "opponent speed 25");
		// An opponent speed of 25 becomes panSpeed -25 on every road, and within 186 frames the
		// first road must move left of 0.
		Assert.All(Roads, road => Assert.Equal(-25, road.panSpeed));
		var firstRoad = (RectTransform)Roads[0].transform;
		Assert.True(EachFrame(186, () => firstRoad.anchoredPosition.x).Min() < 0);
		Do("rotate");
		Assert.False(Ui.multiplayerPanel_PR.activeSelf);
		Assert.True(Ui.multiplayerPanel_LS.activeSelf);
	}

	[Fact]
	public void WhenTheOpponentLeavesTimeSlowsToAWinnersGameOverAndTheRoomIsLeft()
	{
		Do("wait 1.1", "opponent leave");
		// By 1.5 s after the opponent leaves, time runs at about half speed with no game-over
		// panel yet; by 3.1 s it has stopped and the winner notice shows.
		Engine.Run(1.5f);
		Assert.InRange(Time.timeScale, 0.4f, 0.6f);
		Assert.False(Ui.gameOverPanel.activeSelf);
		Engine.Run(1.6f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("- W I N N E R -", Ui.gameOverNotice.text);
		Assert.True(Ui.multiplayerButton.activeSelf);
		Assert.False(MultiplayerController.instance.isActive);
	}

	[Fact]
	public void AHitInAMatchLosesAtOnceAndSavesNoStage()
	{
		// After 29 s the match has reached stage 2 but the save still holds stage 1, and a hit
		// then ends the match as a loss.
		Do("wait 29");
		Assert.Equal(2, StageManager.instance.CurrentStageNumber);
		Assert.Equal(1, Saved("Stage_Level_Reached"));
		Do("hit");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Ui.gameOverPanel.activeSelf);
		Assert.Equal("- Y O U   L O S E -", Ui.gameOverNotice.text);
		Assert.False(MultiplayerController.instance.isActive);
	}
}

public class GooglePlayRealTimeTests
{
	class Listener : MultiPlayerListener
	{
		public readonly List<string> heard = new List<string>();
		public void SetupRoom(float percent) => heard.Add("setup " + percent);
		/// <summary>
		/// Display names are joined with commas, so the single participant Ann gives just Ann.
		/// </summary>
		public void RoomConnected(bool success, Dictionary<string, string> participants) => heard.Add(string.Join(",", participants.Values));
		public void LeaveRoom() => heard.Add("left");
		public void OnPeerDisconnect(string[] participantIds) => heard.Add("gone " + participantIds[0]);
		public void UpdateRecieved(string senderId, float data) => heard.Add(senderId + " " + data);
	}

	[Fact]
	public void WithoutAListenerEveryEventIsDropped()
	{
		var realTime = new GooglePlayRealTime();
		realTime.OnRoomSetupProgress(50);
		realTime.OnRoomConnected(true);
		realTime.OnPeersDisconnected(new[] { "p" });
		// The float payload is encoded by BitConverter, in the form the handler reads it.
		realTime.OnRealTimeMessageReceived(true, "p", System.BitConverter.GetBytes(1f));
		realTime.OnLeftRoom();
		Assert.Empty(realTime.inGameParticipants);
	}

	[Fact]
	public void EventsReachTheListenerAndWithoutGooglePlayTheLastParticipantsAreKept()
	{
		var listener = new Listener();
		var realTime = new GooglePlayRealTime { mpListener = listener };
		realTime.inGameParticipants.Add(new Participant("a", "Ann"));
		realTime.OnRoomSetupProgress(50);
		realTime.OnRoomConnected(true);
		realTime.OnRealTimeMessageReceived(false, "a", System.BitConverter.GetBytes(2.5f));
		realTime.OnPeersDisconnected(new[] { "a" });
		realTime.OnLeftRoom();
		// The listener must hear setup, connect, message, disconnect and leave in call order, and
		// the participant list must be empty afterwards.
		Assert.Equal(new[] { "setup 50", "Ann", "a 2.5", "gone a", "left" }, listener.heard);
		Assert.Empty(realTime.inGameParticipants);
	}
}
