using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves the player along the road's vertices at the mode's speed while the game runs.
/// PlayerController disables it while the run is stopped.
/// </summary>
public class Movable : MonoBehaviour {

	private VertexManager vManager;
	private float ratio;

	void Awake () {
		vManager = VertexManager.instance;
	}

	void Update () {
		if (GameManager.instance.currentGameState != GameManager.GameState.INGAME)
			return;

		List<Vector3> road = vManager.vertices;
		float step = GameMode.getInstance.activeModestats.playerSpeed * Time.deltaTime;
		while (vManager.currentIndex + 1 < road.Count) {
			float segment = Vector3.Distance (road [vManager.currentIndex], road [vManager.currentIndex + 1]);
			float left = segment * (1 - ratio);
			if (step < left) {
				ratio += step / segment;
				break;
			}
			step -= left;
			ratio = 0;
			vManager.currentIndex++;
		}
		if (vManager.currentIndex + 1 < road.Count) {
			transform.position = Vector3.Lerp (road [vManager.currentIndex], road [vManager.currentIndex + 1], ratio);
		}
	}

	/// <summary>
	/// How far the player is from currentIndex to the next vertex, 0 to 1.
	/// </summary>
	public float GetRatioVertexIndex () {
		return ratio;
	}
}
