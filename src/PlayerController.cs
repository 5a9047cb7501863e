using UnityEngine;
using Com.EpixCode.Util.Events.EpixEvents;

/// <summary>
/// Ends the run when a missile's lock-on particles hit the player; EVENT_CONTINUE resumes it.
/// </summary>
public class PlayerController : MonoBehaviour {

	private const string LOSER = "- Y O U   L O S E -";
	private Movable movable;

	void Awake () {
		movable = GetComponent<Movable> ();
		this.AddGlobalEventListener ("EVENT_CONTINUE", ContinuePressed, 1);
	}

	/// <summary>
	/// Called by the physics engine when particles collide with the player.
	/// </summary>
	void OnParticleCollision (GameObject other) {
		if (GameManager.instance.currentGameState != GameManager.GameState.INGAME || !movable.enabled)
			return;

		this.DispatchGlobalEvent ("EVENT_HIT");
		movable.enabled = false;
		if (MultiplayerController.instance.isActive) {
			GameManager.instance.MultiplayerGameover (LOSER);
		} else {
			UIManager.instance.ShowGameOverPanel (true, true, "- G A M E   O V E R -", "None");
			this.DispatchGlobalEvent ("EVENT_GAMEOVER");
		}
	}

	void ContinuePressed (EventObject eventObject) {
		movable.enabled = true;
	}
}
