/// <summary>
/// Builds each stage: its type from its number, and the road set for it (RoadSpecs).
/// </summary>
public class StageSpecs {

	public Stage currentStage;

	/// <summary>
	/// Stage objects hold this many variants, one shown per stage.
	/// </summary>
	public int maxObjectVariety = 4;

	private RoadSpecs roadSpecs;

	public StageSpecs (TerrainDisplayer t) {
		roadSpecs = new RoadSpecs (t);
	}

	/// <summary>
	/// Which child of a stage object shows on the current stage (SetActiveChildIndex).
	/// </summary>
	public int objectIndexes {
		get { return currentStage == null ? 0 : (currentStage.stageNumber - 1) % maxObjectVariety; }
	}

	public Stage InitializeStage (int stageNumber) {
		Stage stage = new Stage { stageNumber = stageNumber, stageType = GetStageType (stageNumber) };
		roadSpecs.AdjustRoadSpecs (stage);
		return stage;
	}

	/// <summary>
	/// Every four stages run a missile stage, blockers with missiles, blockers, then a speed run.
	/// </summary>
	private StageType GetStageType (int stageNumber) {
		switch (stageNumber % 4) {
		case 1:
			return StageType.MISSILE;
		case 2:
			return StageType.BLOCKER_MISSILE;
		case 3:
			return StageType.BLOCKER;
		default:
			return StageType.SPEED_RUN;
		}
	}
}
