/*
 * Keeps one GameManager alive across scene loads and drives the flow from menu to game. Start
 * loads the "Game" scene asynchronously behind a fading loading cover. StartGame applies the
 * stage's look and switches to INGAME in a coroutine, and RestartGame resets the UI and vertex
 * state before reloading the scene. currentGameState is the shared flag other scripts read;
 * StageManager advances stages only while it is INGAME. A multiplayer ending goes through
 * MultiplayerGameover, which stops time and shows the game-over panel.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoSingleton<GameManager> {

	[HideInInspector]
	public UIManager uiManager;

	[HideInInspector]
	public EnvironmentManager environmentManager;

	[HideInInspector]
	public StageManager stageManager;

	public enum GameState {
		MENU,
		INGAME,
	}
	public GameState currentGameState;

	public int cachedStageNumber;

	AsyncOperation async;




	void Awake()
	{
		// Registers the reached-stage key with 1 before Start reads it back into
		// cachedStageNumber.
		SaveData.getInstance.addIntData ("Stage_Level_Reached", 1);  
	}

	void Start () {	

		currentGameState = GameState.MENU;
		GetComponent<DeviceOrientationManager> ().enabled = true;
		GetComponent<TutorialManager> ().enabled = true;


		// Keeps this object, and the state it holds, through the scene loads in
		// LoadGameSceneCoroutine and RestartGame.
		DontDestroyOnLoad(this.gameObject);
		uiManager = UIManager.instance;
		uiManager.ShowAll();

		// Starting the coroutine by name begins the scene load, and the rest of Start continues in
		// the same frame.
		StartCoroutine ("LoadGameSceneCoroutine");
		cachedStageNumber = SaveData.getInstance.getIntData ("Stage_Level_Reached");
		LoadSound ();
	}

	public void StartGame(bool fromRestart = false){
		if (Camera.main != null) {
		// Raises the far clip of the main camera's RoadCamera child to 2000 units. This is skipped
		// when no camera is tagged main.
		Camera camera = Camera.main.transform.FindChild ("RoadCamera").GetComponent<Camera>();
		camera.farClipPlane = 2000;
		}


		uiManager.ShowMultiplayerNotice(false, "M U L T I P L A Y E R");
		UIManager.instance.EnableMultiplayer(MultiplayerController.instance.isActive);

		if (EnvironmentColor.getInstance != null) {
			EnvironmentColor.getInstance.CurrentStageColor (StageManager.instance.CurrentStageNumber);
		}

		if (EnvironmentManager.instance != null) {
			EnvironmentManager.instance.UpdateEnvironment (StageManager.instance.CurrentStageNumber);
		}



		// MenuTrigger is reset before PlayTrigger is set, so a queued menu trigger cannot fire
		// after play starts.
		uiManager.menuAnimation.ResetTrigger ("MenuTrigger");
		uiManager.menuAnimation.SetTrigger ("PlayTrigger");
		// The menu panels of both layouts stop taking input until RestartGame turns it back on.
		uiManager._mainMenuPanel_LS.GetComponent<CanvasGroup> ().interactable = false;
		uiManager._mainMenuPanel_PR.GetComponent<CanvasGroup> ().interactable = false;

		// The state becomes INGAME only inside the coroutine, and on a restart only after a
		// one-second wait.
		StartCoroutine (StartGameCoroutine (fromRestart));
	}

	public void GetMode(Difficulty difficulty, string mode){
		static_audiomanager.getInstance.play_sfx("Sound Assets/click", Vector3.zero, 1);
		// Stores the difficulty as an int under MODE. CheckDifficulty then reads it back and
		// rebuilds the active mode stats.
		SaveData.getInstance.setIntData( "MODE", (int)difficulty);
		GameMode.getInstance.CheckDifficulty();
	}

	void LoadSound (){
		bool bgmIsOn = static_audiomanager.getInstance.isBGMOn ();
		uiManager.ChangeSprite (bgmIsOn);
	}

	public void ChangeSound(){
		static_audiomanager sm = static_audiomanager.getInstance;
		sm.play_sfx("Sound Assets/click", Vector3.zero, 1);
		// Each toggle result is passed to its matching setter, and then the sprite follows the new
		// BGM state.
		sm.setBgmOn (sm.toggleBGM ());
		sm.setSfxOn (sm.toggleSFX ());
		uiManager.ChangeSprite (sm.isBGMOn ());
	}

	public void RestartGame(){
		this.currentGameState = GameState.MENU;
		// Vertex prefab data is cleared and marked uninitialized before the scene reloads.
		VertexManager.instance.prefabIndexMap.Clear ();
		VertexManager.instance.initialized = false;

		if (StageManager.instance != null) {
			// Keeps the stage that was being played so the menu can reopen at it.
			cachedStageNumber = StageManager.instance.CurrentStageNumber;
		}

		// Restores normal time, since a game-over leaves timeScale at 0.
		Time.timeScale = 1;
		uiManager.ShowMultiplayerNotice(false, "M U L T I P L A Y E R");
		uiManager._triangularPanel_LS.localScale = Vector3.one;
		uiManager._triangularPanel_PR.localScale = Vector3.one;
		uiManager._inGamePanel_LS.GetComponent<CanvasGroup> ().alpha = 0;
		uiManager._inGamePanel_PR.GetComponent<CanvasGroup> ().alpha = 0;
		uiManager._mainMenuPanel_LS.GetComponent<CanvasGroup> ().interactable = true;
		uiManager._mainMenuPanel_PR.GetComponent<CanvasGroup> ().interactable = true;
		uiManager.ShowGameOverPanel (false, "- G A M E   O V E R -", "None");

		Application.LoadLevel ("Game");
	}

	public void MultiplayerGameover(string notice){
		StartCoroutine (SlowlyEndGameCoroutine (notice));
	}

	IEnumerator LoadGameSceneCoroutine(){
		uiManager.menuAnimation.ResetTrigger ("MenuTrigger");
		uiManager.menuAnimation.SetTrigger ("PlayTrigger");
		uiManager.loadingCover.SetActive (true);
		async = Application.LoadLevelAsync ("Game");
		// Yielding the AsyncOperation waits until the load finishes. One more second then passes
		// before the menu animation switches back.
		yield return async;
		yield return new WaitForSeconds (1);
		uiManager.menuAnimation.ResetTrigger ("MenuTrigger");
		uiManager.menuAnimation.ResetTrigger ("PlayTrigger");
		uiManager.menuAnimation.SetTrigger ("MenuTrigger");
		CanvasGroup loadingCanvas = uiManager.loadingCover.GetComponent<CanvasGroup> ();
		// The cover fades over one scaled second while alpha eases toward 0 by deltaTime*5 each
		// frame. At 60 fps each frame keeps about 92% of the alpha, so it ends near 0.005.
		float alpha = loadingCanvas.alpha; float t = 1; float smoothTime = 5f;
		while (t > 0) {

			t -= Time.deltaTime;
			alpha = Mathf.Lerp (alpha, 0, Time.deltaTime * smoothTime);
			loadingCanvas.alpha = alpha;
			yield return new WaitForEndOfFrame ();
		}
		uiManager.loadingCover.SetActive (false);
		// Alpha is reset after hiding, so the cover is opaque the next time it is shown.
		loadingCanvas.alpha = 1;
	}

	IEnumerator StartGameCoroutine(bool fromRestart = false){
		if (fromRestart) {
			yield return new WaitForSeconds (1);
		}
		currentGameState = GameState.INGAME;
		// EVENT_PLAY is sent after the state is set, so listeners already see INGAME.
		this.DispatchGlobalEvent ("EVENT_PLAY");

		yield return 0;
	}


	IEnumerator SlowlyEndGameCoroutine(string notice){
		float tDuration = 3;
		if (notice == "- W I N N E R -") {
			// realtimeSinceStartup ignores timeScale, so the slowdown lasts 3 real seconds. t
			// falls from 1 to 0; after 1.5 s, t and timeScale are both 0.5.
			float duration = Time.realtimeSinceStartup + tDuration;
			Time.timeScale = 1;
			float t = 1;
			uiManager.ShowGamePanel (false);
			while (Time.realtimeSinceStartup < duration) {
				t = (duration - Time.realtimeSinceStartup) / tDuration;
				Time.timeScale = Mathf.Lerp (0, 1, t);
				yield return new WaitForEndOfFrame();
			}

			Debug.Log (notice);
			uiManager.ShowGameOverPanel (true,false, notice, "None");

			uiManager.ShowGameOverButton (GameOverButtonType.MULTIPLAYER, true);
			// Time stays stopped while the panel is shown; RestartGame sets it back to 1.
			Time.timeScale = 0;
		}
		else{
			uiManager.ShowGameOverPanel (true, notice, "None");
			uiManager.ShowGameOverButton (GameOverButtonType.MULTIPLAYER, true);
			Time.timeScale = 0;
		}

		// Leaves the online room only when multiplayer is active, after the panel is up.
		if (MultiplayerController.instance.isActive) {
			MultiplayerController.instance.googlePlay.LeaveRoom ();
		}
	}
}
