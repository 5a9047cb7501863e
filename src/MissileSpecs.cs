/*
 * Sets a MissileLauncher's missile count, fire interval, duration and lock-on delay from a stage,
 * then refills its pool. StageManager subscribes SetMissileLauncherSpecs to OnChangeStage, so this
 * runs for each new stage.
 */
using UnityEngine;

public class MissileSpecs  {
	
	private const string MISSILE_LEVEL = "Missile_Level";
	
	MissileLauncher missileLauncher;

	private int _difficulty;
	public int difficulty {
		get { return _difficulty; }
	}


	public MissileSpecs (MissileLauncher mL){
		missileLauncher = mL;
	}
	
	public void SetMissileLauncherSpecs(Stage s){
		_difficulty = DeriveMissileDifficulty (s.stageNumber);
		GetRelativeStats (s.stageType);
		// The pool is rebuilt only after the new values are in place.
		missileLauncher.InitializePool();
	}

	private void GetRelativeStats(StageType sType){
		switch (sType){
			case (StageType.SPEED_RUN):
			case (StageType.BLOCKER):
				missileLauncher.missileCount = 0;
				missileLauncher.missileFireInterval = 10;
				break;
			case (StageType.BLOCKER_MISSILE):
				// Halves and doubles the launcher's current values, so the result depends on the
				// previous stage.
				missileLauncher.missileCount /= 2;
				missileLauncher.missileFireInterval *= 2;
				break;
			default:
				missileLauncher.missileCount = ComputeMissileCount(_difficulty);
				missileLauncher.missileFireInterval = ComputeMissileInterval(_difficulty);
				break;
		}

		missileLauncher.duration = ComputeDuration (_difficulty);
		missileLauncher.LockOnDelay = ComputeLockOnDelay (_difficulty);
	}

	private int DeriveMissileDifficulty(int stageNumber){
		// Uses integer division: stage 9 gives 9/4 = 2, so index 4 and difficulty 5.
		int index = Mathf.FloorToInt (stageNumber / 4) * 2;
		return stageNumber - index;
	}

	private int ComputeMissileCount(int d){
		return Mathf.Clamp(d, 0, 12) + 5;
	}

	private float ComputeMissileInterval(int d){
		// For d=3 this is 20/20 = 1 second; for d=0 it is 4, clamped to 2.
		return Mathf.Clamp(20/((d+1) * 5f), 0.35f, 2);
	}

	private float ComputeLockOnDelay(int d){
		// d/6 is integer division, so the delay is 1 for d 0–5 and 0.5 from 6 up. ComputeDuration
		// likewise gives 3 or 1.
		return Mathf.Lerp (1f, 0.5f, d/6);
	}

	private float ComputeDuration (int d){
		return Mathf.Lerp (3f, 1f, d/6);
	}
}
