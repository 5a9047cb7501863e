/*
 * A lazily created singleton that holds per-difficulty tuning and the save keys for mode, high
 * scores and player stats. The constructor registers default values. CheckDifficulty reads the
 * stored MODE and picks the high-score key and display name. It then builds a ModeStats through
 * SetMode: player speed, boost, speed gain and fuel come from saved data, while obstacle and score
 * rates come from arrays indexed by difficulty minus one. activeModestats rebuilds the stats on
 * read when none have been set.
 */
using UnityEngine;

public class GameMode {
  private const string mode = "MODE";
  private const string easyScore = "EASY_HIGH_SCORE";
  private const string normalScore = "NORMAL_HIGH_SCORE";
  private const string hardScore = "HARD_HIGH_SCORE";
  private const string PLAYER_SPEED = "Player_Speed";
  private const string PLAYER_BOOST_MULTIPLIER = "Player_Boost_Multiplier";
  private const string PLAYER_SPEED_ACCUMULATOR = "Player_Speed_Accumulator";
  private const string PLAYER_FUEL = "Player_Fuel";
  /// <summary>
  /// Filled on first getInstance access.
  /// </summary>
  private static GameMode instance;

  public int speed;
  public string modeString;
  public string toSaveScoreMode;
  private string difficulty;
  private Difficulty mode_difficulty = Difficulty.EASY;
	private ModeStats _activeModeStats = new ModeStats();

	/// <summary>
	/// Every list holds three entries in difficulty-index order 0–2. SetMode indexes the obstacle
	/// and score lists, so an index outside 0–2 throws.
	/// </summary>
	public readonly float[] playerSpeedList                   = { 250, 225, 250 };
	public readonly float[] playerSpeedGainRateList           = { 2,   1,   2 };
  public readonly float[] playerBoostSpeedList              = { 0.1f, 0.15f, 0.2f };
	public readonly float[] minObstacleRateList               = { 185,    195,  215 };
	public readonly float[] maxObstacleRateList               = { 235,    250,  255 };
  public readonly float[] ObstacleSpawnGrowthRate           = { 20,      50,   400};
	public readonly float[] scoreGainRateList                 = { 1,   2,  5 };
	public readonly float[] playerFuelList                    = { 100, 80, 60 };

	GameMode() {
		CreateModePlayerPrefs ();
	}

	/// <summary>
	/// Stats still holding a fresh ModeStats speed count as unset and are rebuilt from
	/// mode_difficulty, minus one like the stored MODE in CheckDifficulty.
	/// </summary>
	public ModeStats activeModestats { get { _activeModeStats = (_activeModeStats.playerSpeed == new ModeStats().playerSpeed) ? SetMode((int)mode_difficulty - 1) : _activeModeStats; return _activeModeStats; } }

	public static GameMode getInstance{
		get{
			if (instance == null) {
			instance = new GameMode ();
			}
			return instance;
		}
	}





	/// <summary>
	/// Called from the private constructor, so the defaults are registered when the singleton is
	/// first made.
	/// </summary>
	private void CreateModePlayerPrefs(){
		SaveData.getInstance.addIntData(mode, 1);
        SaveData.getInstance.addFloatData(easyScore, 0);
        SaveData.getInstance.addFloatData(normalScore, 0);
        SaveData.getInstance.addFloatData(hardScore, 0);
        SaveData.getInstance.addFloatData(PLAYER_SPEED, 450);
        SaveData.getInstance.addFloatData(PLAYER_BOOST_MULTIPLIER, 0.5f);
        SaveData.getInstance.addFloatData(PLAYER_SPEED_ACCUMULATOR, 3);
        SaveData.getInstance.addFloatData(PLAYER_FUEL, 100);
    }

	public string CheckDifficulty(){
		// The stored int is cast straight to Difficulty. A value that matches no case returns null
		// and leaves the stats unchanged.
		int diff = SaveData.getInstance.getIntData(mode);
		Difficulty d = (Difficulty)diff;
		switch (d) {
		case Difficulty.EASY:
			difficulty = easyScore;
			modeString = "Easy";
			// A stored MODE of 2 gives index 1, which means obstacle rates 195–250, growth 50 and
			// score gain 2.
			this._activeModeStats = SetMode (diff - 1);
			return difficulty;
		case Difficulty.NORMAL:
			difficulty = normalScore;
			modeString = "Normal";
			this._activeModeStats = SetMode (diff - 1);
			return difficulty;
		case Difficulty.HARD:
			difficulty = hardScore;
			modeString = "Hard";
			this._activeModeStats = SetMode (diff - 1);
			return difficulty;
		default:
			return null;
		}
	}

  private ModeStats SetMode(int index) {
    return new ModeStats {
      playerSpeed = SaveData.getInstance.getFloatData(PLAYER_SPEED),
	  playerSpeedGainRate = SaveData.getInstance.getFloatData(PLAYER_SPEED_ACCUMULATOR),
      playerBoostSpeed = SaveData.getInstance.getFloatData(PLAYER_BOOST_MULTIPLIER),
      minObstacleRate = minObstacleRateList [index],
      maxObstacleRate = maxObstacleRateList [index],
      ObstacleSpawnGrowthRate = ObstacleSpawnGrowthRate [index],
      scoreGainRate = scoreGainRateList [index],
	  playerFuel = SaveData.getInstance.getFloatData(PLAYER_FUEL)  
    };
  }
}
