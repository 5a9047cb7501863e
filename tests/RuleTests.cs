/*
 * Tests the game's rule objects directly against the loaded scene, reading back the values each
 * one writes. Covered are stage types and road height limits from StageSpecs, vertex-based
 * progress from PrefabManager, launcher figures from MissileSpecs, stage colour lookup, and mode
 * selection from saved data. Several tests write to shared singletons, such as the VertexManager
 * index or the saved MODE key, before reading results.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for every test, so Loaded runs before each one.
	/// </summary>
	public RuleTests() { Loaded(); }

	static TerrainDisplayer Terrain => GameObject.FindWithTag("Generator").GetComponent<TerrainDisplayer>();

	[Fact]
	public void EachStageTypeComesOnceEveryFourStagesAndSetsTheRoad()
	{
		var specs = new StageSpecs(Terrain);
		// Stages 1 to 16 are initialised in order, which leaves stage 16's settings on the
		// terrain, hence the 50 ceiling below.
		StageType[] types = Enumerable.Range(1, 16).Select(n => specs.InitializeStage(n).stageType).ToArray();
		Assert.Equal(new[] { StageType.MISSILE, StageType.BLOCKER_MISSILE, StageType.BLOCKER, StageType.SPEED_RUN }, types.Take(4));
		Assert.Equal(types.Take(4), types.Skip(12));
		Assert.Equal(50, Terrain.Rules[0].MaximumKeyVertexHeight);
		// Re-initialising stage 13 after 16 moves the road limits from 50 to ±350, so the rule
		// follows the latest call, not the highest stage.
		specs.InitializeStage(13);
		Assert.Equal(350, Terrain.Rules[0].MaximumKeyVertexHeight);
		Assert.Equal(-350, Terrain.Rules[0].MinimumKeyVertexHeight);
		Assert.Equal(0, specs.objectIndexes);
	}

	[Fact]
	public void ProgressReadsZeroAtAStagesFirstVertexAndPastItsEnd()
	{
		VertexManager vertices = VertexManager.instance;
		// A stage here spans 100 vertices.
		var stage = new PrefabManager(vertices, 100);
		Assert.True(stage.CanStartNextStage());
		vertices.currentIndex = 5;
		// StartStage at index 5 makes 5 the stage's first vertex.
		stage.StartStage();
		Assert.Equal(0, stage.progress);
		Assert.False(stage.CanStartNextStage());
		vertices.currentIndex = 104;
		// (104 − 5) / 100 = 0.99, compared to three places.
		Assert.Equal(0.99f, stage.progress, 3);
		Assert.False(stage.CanStartNextStage());
		// Index 105 is one past the 100-vertex span, so progress falls back to 0 and a new stage
		// may start.
		vertices.currentIndex = 105;
		Assert.Equal(0, stage.progress);
		Assert.True(stage.CanStartNextStage());
		vertices.currentIndex = 107;
		stage.StartStage();
		// 0.02 = (107 − 105) / 100, so the restarted stage counts from the old end, 105, not from
		// 107.
		Assert.Equal(0.02f, stage.progress, 3);
		// ResetIndexes allows a new stage even though this one is only 2% through.
		stage.ResetIndexes();
		Assert.True(stage.CanStartNextStage());
	}

	[Fact]
	public void MissileFiguresFollowTheStage()
	{
		var launcher = GameObject.Find("MissileLauncher").GetComponent<MissileLauncher>();
		var specs = new MissileSpecs(launcher);
		// Stage 1 gives 6 missiles, one every 2 seconds, 3 seconds of flight and 1 second of
		// lock-on, and the private pool holds exactly 6.
		specs.SetMissileLauncherSpecs(new Stage { stageNumber = 1, stageType = StageType.MISSILE });
		Assert.Equal((6, 2f, 3f, 1f), (launcher.missileCount, launcher.missileFireInterval, launcher.duration, launcher.LockOnDelay));
		Assert.Equal(6, Field<List<Missile>>(launcher, "missiles").Count);
		// Stage 16 raises difficulty to 8 and the count to 13 while the other figures shrink; the
		// interval is rounded since it is not exactly 0.444.
		specs.SetMissileLauncherSpecs(new Stage { stageNumber = 16, stageType = StageType.MISSILE });
		Assert.Equal(8, specs.difficulty);
		Assert.Equal((13, 0.444f, 1f, 0.5f), (launcher.missileCount, (float)System.Math.Round(launcher.missileFireInterval, 3), launcher.duration, launcher.LockOnDelay));
		// A blocker-missile stage keeps 6 missiles even at stage 14.
		specs.SetMissileLauncherSpecs(new Stage { stageNumber = 14, stageType = StageType.BLOCKER_MISSILE });
		Assert.Equal(6, launcher.missileCount);
		// A speed-run stage sets 0 missiles, a 10-second interval and an empty pool.
		specs.SetMissileLauncherSpecs(new Stage { stageNumber = 16, stageType = StageType.SPEED_RUN });
		Assert.Equal((0, 10f), (launcher.missileCount, launcher.missileFireInterval));
		Assert.Empty(Field<List<Missile>>(launcher, "missiles"));
	}

	[Fact]
	public void StageColoursWrapPastFifteenAndClampBelowZero()
	{
		EnvironmentColor colours = EnvironmentColor.getInstance;
		Color32 first = colours.CurrentStageColor(1).colorMaterials.fogCamera;
		// Numbers above 15 wrap back: 16 gives 1 and 20 gives 5.
		Assert.Equal(15, colours.CurrentStageColor(15).stageNum);
		Assert.Equal(1, colours.CurrentStageColor(16).stageNum);
		Assert.Equal(5, colours.CurrentStageColor(20).stageNum);
		// Stages 30 and -4 both yield stage 1's fog colour, yet stageColor keeps -4 as its number.
		Assert.Equal<Color>(first, colours.CurrentStageColor(30).colorMaterials.fogCamera);
		Assert.Equal<Color>(first, colours.CurrentStageColor(-4).colorMaterials.fogCamera);
		Assert.Equal(-4, colours.stageColor.stageNum);
	}

	[Fact]
	public void DifficultySwitchKnowsThreeModesAndIgnoresOthers()
	{
		NewPlayer();
		Assert.Equal(185, GameMode.getInstance.activeModestats.minObstacleRate);
		GameMode mode = GameMode.getInstance;
		SaveData.getInstance.setIntData("MODE", 3);
		Assert.Equal("HARD_HIGH_SCORE", mode.CheckDifficulty());
		Assert.Equal("Hard", mode.modeString);
		// An unknown mode returns null and leaves the previous hard stats, 215, in place.
		SaveData.getInstance.setIntData("MODE", 7);
		Assert.Null(mode.CheckDifficulty());
		Assert.Equal(215, mode.activeModestats.minObstacleRate);
		SaveData.getInstance.setIntData("MODE", 1);
		// Mode 1 switches back to the easy key and the 185 rate.
		Assert.Equal("EASY_HIGH_SCORE", mode.CheckDifficulty());
		Assert.Equal(185, mode.activeModestats.minObstacleRate);
	}
}
