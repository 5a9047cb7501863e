/// <summary>
/// Single instance created on first access; holds the figures of the stage chosen in the menu.
/// </summary>
public class CachedStageStats {
	private static CachedStageStats _instance;

	public float Fuel;

	public static CachedStageStats getInstance {
		get {
			if (_instance == null) {
				_instance = new CachedStageStats ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Does nothing: calling it through getInstance makes sure the instance exists.
	/// </summary>
	public void JustCalledInstance () {
	}

	public void SetParamsToGame (Stage s) {
		Fuel = GameMode.getInstance.activeModestats.playerFuel;
	}
}
