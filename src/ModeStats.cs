/// <summary>
/// The figures a difficulty sets (GameMode.SetMode).
/// </summary>
public class ModeStats {
	public float playerSpeed;
	public float playerSpeedGainRate;
	public float playerBoostSpeed;
	public float minObstacleRate;
	public float maxObstacleRate;
	public float ObstacleSpawnGrowthRate;
	public float scoreGainRate;
	public float playerFuel;
}
