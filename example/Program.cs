using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game as Unity would on a phone, then reads typed commands, one a line, and turns them
/// into taps, keys, screen turns and waits.
/// </summary>
public static class Program
{
	public const string Help = "commands: play, restart, sound, mode easy|normal|hard, stage N, multiplayer, continue, " +
		"wait SECONDS, key N|M|A, rotate, hit, opponent speed X, opponent leave, state, quit";

	public static void Main()
	{
		PlayerPrefs.Load(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Start();
		// Taps start once the loading cover, which lies over every button, is gone.
		while (UIManager.instance.loadingCover.activeSelf) Engine.Frame();
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { if (!Run(line)) break; }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine(Help); }
		}
		Engine.Quit();
	}

	/// <summary>Loads the first scene and runs its first frame.</summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadScene(Scenes.Boot);
		Engine.Frame();
	}

	/// <summary>Carries out one command, then runs a frame; false on quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string argument = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "quit": return false;
			case "state": PrintState(); return true;
			case "wait": Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture)); return true;
			case "play": GameManager.instance.StartGame(); break;
			case "restart": GameManager.instance.RestartGame(); break;
			case "sound": GameManager.instance.ChangeSound(); break;
			case "mode":
				var difficulty = (Difficulty)Enum.Parse(typeof(Difficulty), argument, true);
				GameManager.instance.GetMode(difficulty, difficulty.ToString());
				break;
			case "stage": ((Slider)Scenes.Get(ShownStagePreview(), "stageSlider")).value = int.Parse(argument); break;
			case "multiplayer": UIManager.instance.MultiplayerTapped(); break;
			case "continue": UIManager.instance.ContinueTapped(); break;
			case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), argument, true)); break;
			case "rotate": (Screen.width, Screen.height) = (Screen.height, Screen.width); break;
			case "hit": GameObject.Find("Player").SendMessage("OnParticleCollision", GameObject.Find("MissileLauncher")); break;
			case "opponent" when argument == "speed":
				PlayGamesPlatform.Instance.RealTime.OpponentSends(BitConverter.GetBytes(float.Parse(words[2], CultureInfo.InvariantCulture)));
				break;
			case "opponent" when argument == "leave": PlayGamesPlatform.Instance.RealTime.OpponentLeaves(); break;
			default: Console.WriteLine(Help); return true;
		}
		Engine.Frame();
		return true;
	}

	public static SpriteStageManager ShownStagePreview() =>
		GameObject.Find(Screen.height > Screen.width ? Scenes.PortraitPreview : Scenes.LandscapePreview).GetComponent<SpriteStageManager>();

	static string Shown(GameObject go) => go.activeInHierarchy ? "shown" : "hidden";
	static string YesNo(bool b) => b ? "yes" : "no";

	/// <summary>What the screen would show, and the saved data behind it.</summary>
	public static void PrintState()
	{
		GameManager game = GameManager.instance;
		UIManager ui = UIManager.instance;
		StageManager stage = StageManager.instance;
		SpriteStageManager preview = ShownStagePreview();
		var slider = (Slider)Scenes.Get(preview, "stageSlider");
		ModeStats stats = GameMode.getInstance.activeModestats;
		Console.WriteLine("game: {0}, stage {1} ({2}), progress fill {3:F2}, time scale {4}", game.currentGameState,
			stage == null ? 0 : stage.CurrentStageNumber, stage?.stageSpecs?.currentStage?.stageType.ToString() ?? "-",
			ui.progress_Bar.fillAmount, Time.timeScale);
		Console.WriteLine("saved: Stage_Level_Reached {0}, MODE {1}; active stats: speed {2}, obstacles {3}..{4}, score rate {5}",
			SaveData.getInstance.getIntData("Stage_Level_Reached"), SaveData.getInstance.getIntData("MODE"),
			stats.playerSpeed, stats.minObstacleRate, stats.maxObstacleRate, stats.scoreGainRate);
		Console.WriteLine("sound: music {0}, button sprite {1}", YesNo(static_audiomanager.getInstance.isBGMOn()), ui.soundButton.sprite.name);
		Console.WriteLine("menu ({0}): stage {1}, slider {2} of {3}, image {4}, scenery {5}, energy {6}, interactable {7}",
			Screen.height > Screen.width ? "portrait" : "landscape", preview.SliderValue, slider.value, slider.maxValue,
			((Image)Scenes.Get(preview, "stageImage")).sprite?.name, ((Image)Scenes.Get(preview, "stageSet")).sprite?.name,
			((Slider)Scenes.Get(preview, "energySlider")).value, YesNo(ui._mainMenuPanel_PR.GetComponent<CanvasGroup>().interactable));
		Console.WriteLine("panels: animation [{0}], loading cover {1} (alpha {2:F2}), game over {3} \"{4}\" (continue {5}, multiplayer {6}), " +
			"multiplayer notice {7} \"{8}\"", string.Join(",", ui.menuAnimation.triggers), Shown(ui.loadingCover),
			ui.loadingCover.GetComponent<CanvasGroup>().alpha, Shown(ui.gameOverPanel), ui.gameOverNotice.text,
			Shown(ui.continueButton), Shown(ui.multiplayerButton), Shown(ui.multiplayerNotice), ui.multiplayerNoticeText.text);
		TutorialManager tutorial = TutorialManager.instance;
		Console.WriteLine("tutorial: ready {0}, steady {1}, go {2}, done {3}", YesNo(tutorial.ShowReady), YesNo(tutorial.ShowSteady),
			YesNo(tutorial.ShowGo), YesNo(tutorial.TutorialDone));
		MissileMovement[] missiles = UnityEngine.Object.FindObjectsOfType<MissileMovement>();
		Console.WriteLine("missiles: {0} in flight, {1} explosions; fog {2}", missiles.Count(m => m.isActive),
			missiles.Sum(m => m.explosion.playCount), RenderSettings.fogColor);
		PanningLoop road = UnityEngine.Object.FindObjectsOfType<PanningLoop>().FirstOrDefault();
		Console.WriteLine("multiplayer: active {0}, panel {1}, road pan speed {2}", YesNo(MultiplayerController.instance.isActive),
			ui.multiplayerPanel != null && ui.multiplayerPanel.activeInHierarchy ? ui.multiplayerPanel.transform.parent.name : "hidden",
			road == null ? "-" : road.panSpeed.ToString(CultureInfo.InvariantCulture));
	}
}
