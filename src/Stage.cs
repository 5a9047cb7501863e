public enum StageType {
	MISSILE,
	BLOCKER_MISSILE,
	BLOCKER,
	SPEED_RUN,
}

public class Stage {
	public int stageNumber;
	public StageType stageType;
}
