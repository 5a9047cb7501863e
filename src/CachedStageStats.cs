/// <summary>
/// Single instance created on first access; holds the figures of the stage chosen in the menu.
/// </summary>
public class CachedStageStats {
	private static CachedStageStats _instance;

	public float Fuel;

	/// <summary>
	/// Reads the saved difficulty, so its stats are the active ones from the start.
	/// </summary>
	private CachedStageStats () {
		GameMode.getInstance.CheckDifficulty ();
	}

	public static CachedStageStats getInstance {
		get {
			if (_instance == null) {
				_instance = new CachedStageStats ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Does nothing: calling it through getInstance makes sure the instance exists, and so that the
	/// saved difficulty is active.
	/// </summary>
	public void JustCalledInstance () {
	}

	public void SetParamsToGame (Stage s) {
		Fuel = GameMode.getInstance.activeModestats.playerFuel;
	}
}
