/*
 * Checks the menu from boot through Program commands and engine time: the saved stage and mode,
 * the loading cover, sound and rotation, the stage slider and preview, difficulty modes, the play
 * countdown and a restart after a hit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The save starts with stage 3 reached, and the constructor does not wait for loading, so
	/// tests that need the Game scene call Loaded first.
	/// </summary>
	public MenuTests() : base(3) { }

	[Fact]
	public void BootSeedsTheSaveShowsTheMenuAndFadesTheLoadingCoverOnceGameIsLoaded()
	{
		Assert.Equal(3, Saved("Stage_Level_Reached"));
		Assert.True(Ui.loadingCover.activeSelf);
		Assert.Equal("Sound On", Ui.soundButton.sprite.name);
		Assert.True(Ui._mainMenuPanel_PR.GetComponent<CanvasGroup>().interactable);
		// At 1.5 s the stage manager exists and MODE is saved as 1, but the cover is still up; it
		// is gone one second later.
		Engine.Run(1.5f);
		Assert.NotNull(StageManager.instance);
		Assert.Equal(1, Saved("MODE"));
		Assert.True(Ui.loadingCover.activeSelf);
		Engine.Run(1);
		Assert.False(Ui.loadingCover.activeSelf);
		Assert.Contains("MenuTrigger", Ui.menuAnimation.triggers);
	}

	[Fact]
	public void RotateShowsTheOtherPanelAndHidesTheFirst()
	{
		GameObject portrait = GameObject.Find("Canvas/Portrait Panel");
		Do("rotate");
		Assert.False(portrait.activeSelf);
		Assert.True(GameObject.Find("Canvas/Landscape Panel").activeSelf);
		Do("rotate");
		Assert.True(portrait.activeSelf);
	}

	[Fact]
	public void StageSliderSetsStageImageEnergyAndLaterTheScenery()
	{
		Loaded();
		Do("stage 3");
		Assert.Equal(3, StageManager.instance.CurrentStageNumber);
		Assert.Equal(3, StageManager.instance.stageSpecs.currentStage.stageNumber);
		// The stage image changes at once, while the scenery sprite stays null until 1.1 s have
		// passed.
		Assert.Equal("stageImageSource 3", Field<Image>(Preview, "stageImage").sprite.name);
		Assert.Equal(100, Field<Slider>(Preview, "energySlider").value);
		Assert.Null(Field<Image>(Preview, "stageSet").sprite);
		Do("wait 1.1");
		Assert.Equal("stageSetTextures 3", Field<Image>(Preview, "stageSet").sprite.name);
		// Stage 9 lies past the stage reached, 3, so the slider stays at 3.
		Do("stage 9");
		Assert.Equal(3, Preview.SliderValue);
	}

	[Fact]
	public void ModeSavesTheDifficultyAndMakesItsStatsActive()
	{
		Loaded();
		Do("mode normal");
		Assert.Equal(2, Saved("MODE"));
		Assert.Equal(250, GameMode.getInstance.activeModestats.maxObstacleRate);
		Do("mode hard");
		Assert.Equal(3, Saved("MODE"));
		Assert.Equal(5, GameMode.getInstance.activeModestats.scoreGainRate);
	}

	[Fact]
	public void SoundTurnsMusicOffAndOnWithTheButtonSprite()
	{
		Do("sound");
		Assert.False(static_audiomanager.getInstance.isBGMOn());
		Assert.Equal("Sound Off", Ui.soundButton.sprite.name);
		Do("sound");
		Assert.True(static_audiomanager.getInstance.isBGMOn());
		Assert.Equal("Sound On", Ui.soundButton.sprite.name);
	}

	[Fact]
	public void PlayColoursTheStageLocksTheMenuAndCountsDownReadySteadyGo()
	{
		Loaded();
		Do("stage 2", "play");
		Assert.Equal(GameManager.GameState.INGAME, GameManager.instance.currentGameState);
		Assert.Equal((Color)new Color32(232, 185, 240, 255), RenderSettings.fogColor);
		Assert.False(Ui._mainMenuPanel_PR.GetComponent<CanvasGroup>().interactable);
		Assert.True(TutorialManager.instance.ShowReady);
		// Ready shows at once, Steady by 2 s, Go only by 4 s, and the tutorial is done by 5.2 s.
		Engine.Run(2);
		Assert.True(TutorialManager.instance.ShowSteady);
		Assert.False(TutorialManager.instance.ShowGo);
		Engine.Run(2);
		Assert.True(TutorialManager.instance.ShowGo);
		Engine.Run(1.2f);
		Assert.True(TutorialManager.instance.TutorialDone);
	}

	[Fact]
	public void RestartReloadsGameWithTheMenuUsableAndTheStageReachedShown()
	{
		Loaded();
		Do("stage 2", "play", "wait 1", "hit");
		StageManager before = StageManager.instance;
		// Restart must make a new StageManager and return to the menu, with stage 2, the one
		// played, still selected.
		Do("restart");
		Assert.NotSame(before, StageManager.instance);
		Assert.Equal(GameManager.GameState.MENU, GameManager.instance.currentGameState);
		Assert.False(Ui.gameOverPanel.activeSelf);
		Assert.True(Ui._mainMenuPanel_PR.GetComponent<CanvasGroup>().interactable);
		Assert.Equal(2, Preview.SliderValue);
		Assert.Equal(2, StageManager.instance.CurrentStageNumber);
	}
}
