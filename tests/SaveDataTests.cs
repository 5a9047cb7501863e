/*
 * Checks SaveData's wrapper over PlayerPrefs: add writes only absent keys, set only existing ones,
 * and gets fall back to defaults. A second test quits and restarts from one prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void AddWritesOnlyNewKeysSetOnlyExistingOnesAndGetsFallBackToDefaults()
	{
		SaveData save = SaveData.getInstance;
		save.addIntData("K", 4);
		// The second add is ignored, so K stays 4.
		save.addIntData("K", 9);
		save.setIntData("Missing", 3);
		save.addBoolData("B", true);
		// F was never added, so this set writes nothing and get returns 0.
		save.setFloatData("F", 1.5f);
		save.addStringData("S", "a");
		save.setStringData("S", "b");

		Assert.Equal(4, save.getIntData("K"));
		Assert.False(PlayerPrefs.HasKey("Missing"));
		// Bools are stored as ints, true as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("B"));
		Assert.True(save.getBoolData("B"));
		Assert.Equal(0f, save.getFloatData("F"));
		Assert.Equal("b", save.getStringData("S"));
		save.deleteData("S");
		Assert.Equal(string.Empty, save.getStringData("S"));
	}

	[Fact]
	public void AStageReachedAndTheSoundSettingAreKeptAfterQuitAndANewStart()
	{
		string file = Path.GetTempFileName();
		NewPlayer();
		PlayerPrefs.Load(file);
		Program.Start();
		Loaded();
		Do("play", "wait 28");
		Assert.Equal(2, Saved("Stage_Level_Reached"));
		Do("sound");
		Engine.Quit();

		NewPlayer();
		PlayerPrefs.Load(file);
		Program.Start();
		File.Delete(file);
		// Stage 5 was never reached, so the slider stays at 2, and sound stays off from before the
		// quit.
		Do("stage 5");
		Assert.Equal(2, Preview.SliderValue);
		(bool, bool, string) Sound() => (static_audiomanager.getInstance.isBGMOn(), Field<bool>(static_audiomanager.getInstance, "sfxOn"), Ui.soundButton.sprite.name);
		Assert.Equal((false, false, "Sound Off"), Sound());
		Do("sound");
		Assert.Equal((true, true, "Sound On"), Sound());
	}
}
