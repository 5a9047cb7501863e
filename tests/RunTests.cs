/*
 * Runs the game end to end, driven by text commands through Do and advanced in seconds with
 * Engine.Run, then checks scene objects, UI and saved keys. The tests cover a stage change
 * mid-run, missile flight and explosion, a hit ending the run, continuing after an ad, and the cap
 * on the saved stage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	public RunTests() : base(2) { Loaded(); }

	static MissileLauncher Launcher => GameObject.Find("MissileLauncher").GetComponent<MissileLauncher>();
	/// <summary>
	/// Counts scene MissileMovement components whose isActive flag is set.
	/// </summary>
	static int InFlight => Object.FindObjectsOfType<MissileMovement>().Count(m => m.isActive);
	static Movable Player => GameObject.Find("Player").GetComponent<Movable>();

	[Fact]
	public void TheChosenStageRunsFirstThenTheNextWithItsRoadAndColoursAndIsSaved()
	{
		Do("stage 2", "play");
		Assert.Equal(2, StageManager.instance.stageSpecs.currentStage.stageNumber);
		// Thirteen seconds into stage 2 the progress bar sits near half, and stage 2 is already
		// saved as reached.
		Engine.Run(13);
		Assert.InRange(Ui.progress_Bar.fillAmount, 0.4f, 0.6f);
		Assert.Equal(2, Saved("Stage_Level_Reached"));
		// Another 14 seconds carries the run into stage 3, which updates the stage number, preview
		// slider, road ceiling, fog and light colour, and saved stage together.
		Engine.Run(14);
		Assert.Equal(3, StageManager.instance.CurrentStageNumber);
		Assert.Equal(3, StageManager.instance.stageSpecs.currentStage.stageNumber);
		Assert.Equal(3, Preview.SliderValue);
		Assert.InRange(Ui.progress_Bar.fillAmount, 0f, 0.05f);
		Assert.Equal(70, GameObject.FindWithTag("Generator").GetComponent<TerrainDisplayer>().Rules[0].MaximumKeyVertexHeight, 3);
		Assert.Equal((Color)new Color32(187, 199, 80, 255), RenderSettings.fogColor);
		Assert.Equal(RenderSettings.fogColor, GameObject.Find("Directional Light").GetComponent<Light>().color);
		Assert.Equal(3, Saved("Stage_Level_Reached"));
	}

	[Fact]
	public void MissilesFlyTheirArcToTheRoadAheadAndExplodeAndKeysRelaunchOrRebuildThePool()
	{
		Do("stage 1", "play");
		Assert.Equal(6, Launcher.missileCount);
		Engine.Run(0.3f);
		Assert.Equal(1, InFlight);
		Missile first = Field<List<Missile>>(Launcher, "missiles")[0];
		Vector3 start = first.transform.position;
		// At 1.8 seconds the missile is above both its start and its target, so it flies an arc.
		Engine.Run(1.5f);
		Assert.True(first.transform.position.y > System.Math.Max(start.y, first.targetPosition.y));
		// By 3.4 seconds it has landed: inactive, one explosion, resting at target plus offset on
		// a road vertex.
		Engine.Run(1.6f);
		Assert.False(first.active);
		Assert.Equal(1, first.movement.explosion.playCount);
		Assert.Equal(first.targetPosition + first.offsetPosition, first.transform.position);
		Assert.Contains(first.targetPosition, VertexManager.instance.vertices);
		// Key M clears every missile in flight; after 17 more seconds, key N brings the launch
		// ticker below 0.1.
		Do("key M");
		Assert.Equal(0, InFlight);
		Engine.Run(17);
		Do("key N");
		Assert.True(Field<float>(Launcher, "ticker") < 0.1f);
	}

	[Fact]
	public void AHitStopsTheLauncherAndTheRunAndShowsGameOver()
	{
		// After a hit the road index stops advancing and the game-over panel with its continue
		// button appears.
		Do("stage 2", "play", "wait 6", "hit");
		Assert.True(Field<bool>(Launcher, "isHit"));
		int index = VertexManager.instance.currentIndex;
		Engine.Run(1);
		Assert.Equal(index, VertexManager.instance.currentIndex);
		Assert.True(Ui.gameOverPanel.activeSelf);
		Assert.True(Ui.continueButton.activeSelf);
		Assert.Equal("- G A M E   O V E R -", Ui.gameOverNotice.text);
		// Neither the Go prompt nor the tutorial-done flag is set, and the slider still shows
		// stage 2.
		Assert.False(TutorialManager.instance.ShowGo || TutorialManager.instance.TutorialDone);
		Assert.Equal(2, Preview.SliderValue);
	}

	[Fact]
	public void ContinuePlaysAnAdThenResumesTheRun()
	{
		Do("stage 2", "play", "wait 1", "hit", "continue");
		Assert.False(Ui.gameOverPanel.activeSelf);
		Assert.False(Field<bool>(Launcher, "isHit"));
		int index = VertexManager.instance.currentIndex;
		Engine.Run(1);
		Assert.True(VertexManager.instance.currentIndex > index);
	}

	[Fact]
	public void ContinueWithNoAdCachedLeavesTheGameOver()
	{
		// Vungle's private static cached flag is set false so no ad is ready, then restored before
		// the asserts so a failing assert cannot leave it false.
		var cached = typeof(Vungle).GetField("cached", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
		cached.SetValue(null, false);
		Do("play", "wait 1", "hit", "continue");
		cached.SetValue(null, true);
		Assert.True(Ui.gameOverPanel.activeSelf);
		Assert.False(Player.enabled);
	}
}

public class LastStageTests : GameTest
{
	public LastStageTests() : base(16) { Loaded(); }

	[Fact]
	public void TheStageReachedIsNeverSavedPastSixteen()
	{
		// Finishing stage 16 moves the current stage to 17, but the saved stage stays 16.
		Do("stage 16", "play", "wait 27");
		Assert.Equal(17, StageManager.instance.CurrentStageNumber);
		Assert.Equal(16, Saved("Stage_Level_Reached"));
	}
}
