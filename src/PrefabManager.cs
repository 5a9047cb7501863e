/// <summary>
/// Tracks the stretch of road the current stage runs on and how far along it the player is.
/// </summary>
public class PrefabManager {

	private VertexManager vManager;
	private int stageLength;
	private int stageStart;
	private int stageEnd;
	private bool stageRunning;

	public PrefabManager (VertexManager vertexManager, int length) {
		vManager = vertexManager;
		stageLength = length;
	}

	/// <summary>
	/// Share of the current stage's road the player has passed, 0 to 1. It reads exactly 0 on the
	/// stage's first vertex, and again once the player is past its end, on the next stretch.
	/// </summary>
	public float progress {
		get {
			if (CanStartNextStage ()) {
				return 0;
			}
			return (vManager.currentIndex - stageStart) / (float)(stageEnd - stageStart);
		}
	}

	/// <summary>
	/// True once the player has passed the end of the current stage's road, or while no stage has
	/// run since ResetIndexes.
	/// </summary>
	public bool CanStartNextStage () {
		return !stageRunning || vManager.currentIndex >= stageEnd;
	}

	/// <summary>
	/// The next stage's road follows on from the end of the last one.
	/// </summary>
	public void StartStage () {
		stageStart = stageRunning ? stageEnd : vManager.currentIndex;
		stageEnd = stageStart + stageLength;
		stageRunning = true;
	}

	public void ResetIndexes () {
		stageRunning = false;
	}
}
