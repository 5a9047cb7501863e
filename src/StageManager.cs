/*
 * Tracks the current stage number and advances it as the terrain generator reports progress. Start
 * takes the first stage from the menu slider of the current screen orientation, builds StageSpecs
 * and subscribes MissileSpecs to OnChangeStage. While GameManager is INGAME, Update copies
 * progress into the progress bar. When the prefab manager allows it, Update starts the next stage,
 * which notifies listeners and saves the furthest stage outside multiplayer. ShowNewWorld then
 * updates colours and environment, and re-arms the once-per-stage flags five seconds later.
 */
using UnityEngine;
using System.Collections;

public class StageManager : Utilities.EMonoBehaviour {
	private const string STAGE_LEVEL_REACHED = "Stage_Level_Reached";
	private const int STAGE_INFINITE = 16;	//This is the current max level
	public static StageManager instance;

	[SerializeField]
	private int _currentStageNumber;
	public int CurrentStageNumber { get { return _currentStageNumber; } }

	public StageSpecs stageSpecs;
	public delegate void Delegate (Stage s);
	public Delegate OnChangeStage;

	TerrainDisplayer terrainDisplayer;
	public MissileLauncher missileLauncher;
	private bool triggerOnce = false;
	/// <summary>
	/// Starts true and guards the single pool refill near each stage's end.
	/// </summary>
	private bool triggerOnceMissile = true;


	void Awake () {
		instance = this;
	}
	
	void Start () {
		// Touches the stats singleton so it exists before play.
		CachedStageStats.getInstance.JustCalledInstance ();	
		terrainDisplayer = GameObject.FindWithTag ("Generator").GetComponent<TerrainDisplayer> ();
		missileLauncher = GameObject.Find ("MissileLauncher").GetComponent<MissileLauncher> ();
		if (terrainDisplayer == null) {
			enabled = false;
		}

		stageSpecs = new StageSpecs (terrainDisplayer);
		OnChangeStage += new MissileSpecs (missileLauncher).SetMissileLauncherSpecs;

		// Taller than wide counts as portrait, and each layout has its own stage preview slider.
		if (Screen.height > Screen.width) {
			_currentStageNumber = GameObject.Find ("Canvas/Portrait Panel/Main Menu Screen/2D/StagePreview").GetComponent<SpriteStageManager > ().SliderValue;
		} else {
			_currentStageNumber = GameObject.Find ("Canvas/Landscape Panel/Main Menu Screen/2D/StagePreview 1").GetComponent<SpriteStageManager > ().SliderValue;
		}
		VertexManager.instance.currentIndex = 0;
		EnvironmentColor.getInstance.CurrentStageColor (_currentStageNumber);
		EnvironmentManager.instance.UpdateEnvironment (_currentStageNumber);

		terrainDisplayer.PrefabManager.ResetIndexes ();
	}

	void Update () {
		if (terrainDisplayer == null || stageSpecs == null)
			return;
		if (GameManager.instance.currentGameState == GameManager.GameState.INGAME) {
			UIManager.instance.progress_Bar.fillAmount = terrainDisplayer.PrefabManager.progress;

			// A zero fill marks the start of a new stage; triggerOnce stops the stage number from
			// rising on every frame the bar stays at zero. It starts false, so the stage chosen in
			// the menu runs first, and ShowNewWorld arms it.
			if (UIManager.instance.progress_Bar.fillAmount == 0 && triggerOnce) {
				triggerOnce = false;
				_currentStageNumber += 1;
				this.DispatchGlobalEvent ("EVENT_CHECKPOINT");
			}

			// Receives the number that may have just been incremented above.
			if (terrainDisplayer.PrefabManager.CanStartNextStage()) {
				StartNextStage (_currentStageNumber);
				StartCoroutine (ShowNewWorld ());
			}
			if (stageSpecs.currentStage.stageType != StageType.SPEED_RUN && 
				stageSpecs.currentStage.stageType != StageType.BLOCKER) {
				// Missiles are relaunched up to 65% progress. Speed-run and blocker stages are
				// left out, since MissileSpecs gives them zero missiles.
				if (terrainDisplayer.PrefabManager.progress <= 0.65f) {
					missileLauncher.ReLaunchMissiles ();
				}
			}

			// Refills the pool once per stage at 95% progress; ShowNewWorld re-arms the flag.
			if (terrainDisplayer.PrefabManager.progress >= 0.95f && triggerOnceMissile) {
				triggerOnceMissile = false;
				missileLauncher.InitializePool ();
			}
		}


	}

	public void CurrentStageMoved(int _sliderValue){
		_currentStageNumber = _sliderValue;
	}

	public void StartNextStage(int stageNumber){
		// The order matters: the stage is built, the terrain is generated, listeners get that same
		// stage, and then the reached level is saved.
		stageSpecs.currentStage = stageSpecs.InitializeStage (stageNumber);
		Debug.Log ("Stage " + stageNumber + "  Type: " + stageSpecs.currentStage.stageType);
		terrainDisplayer.GenerateObject(stageSpecs.currentStage);
		if (OnChangeStage != null) {
			OnChangeStage (stageSpecs.currentStage);
		}

		ChangeLevelReached (_currentStageNumber);

	}

	/*SAVE CURRENT LEVEL REACHED*/
	private void ChangeLevelReached(int _csn){
		// Multiplayer play never changes saved progress.
		if (MultiplayerController.instance.isActive)
			return;

		int levelReached = SaveData.getInstance.getIntData (STAGE_LEVEL_REACHED);
		// Saves only higher values up to 16. With 5 reached, stage 6 is saved, but stage 17 is
		// not.
		if (_csn > levelReached && _csn <= STAGE_INFINITE) {
			SaveData.getInstance.setIntData (STAGE_LEVEL_REACHED, _csn);
		}
	}

	IEnumerator ShowNewWorld(){
		EnvironmentColor.getInstance.CurrentStageColor (_currentStageNumber);
		EnvironmentManager.instance.UpdateEnvironment (_currentStageNumber);
		yield return new WaitForEndOfFrame ();
		// For these five scaled seconds, the zero-progress advance and the 95% refill are both
		// held off.
		yield return new WaitForSeconds (5);

		triggerOnce = true;
		triggerOnceMissile = true;
	}

	void OnApplicationQuit () {
		// Clears the static reference when the application quits.
		instance = null;
	}
}
