using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player with the game started from the boot scene, as the example starts it.</summary>
public abstract class GameTest
{
	protected GameTest(int stageReached = 0)
	{
		NewPlayer();
		UnityEngine.Random.InitState(7);
		if (stageReached > 0) PlayerPrefs.SetInt("Stage_Level_Reached", stageReached);
		Program.Start();
	}

	/// <summary>A new start: the engine is reset and the game's lazily made singletons are made again.</summary>
	protected static void NewPlayer()
	{
		Engine.Reset();
		foreach (var (type, field) in new[] { (typeof(GameMode), "instance"), (typeof(CachedStageStats), "_instance"), (typeof(static_audiomanager), "_instance") })
			type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>Boots and waits until "Game" is loaded and the loading cover is gone.</summary>
	protected static void Loaded() => Engine.Run(2.5f);

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	/// <summary>Runs that many frames and reads the value after each.</summary>
	protected static float[] EachFrame(int frames, Func<float> read) => Enumerable.Range(0, frames).Select(_ => { Engine.Frame(); return read(); }).ToArray();

	protected static T Field<T>(object target, string name) => (T)Scenes.Get(target, name);
	protected static UIManager Ui => UIManager.instance;
	protected static SpriteStageManager Preview => Program.ShownStagePreview();
	protected static int Saved(string key) => SaveData.getInstance.getIntData(key);
}
