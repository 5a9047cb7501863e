/*
 * Gives the object a random rotation each time it is enabled, with a spread per axis that grows
 * with StageManager's current stage number. Awake caches the manager and maxObjectVariety, and
 * OnEnable fetches them again if they are missing.
 */
using UnityEngine;

/// <summary>
/// This class is responsible for giving a random initial rotation, scaled by the current stage.
/// Attached to BastadrobiteWallSpin.
/// </summary>
public class RandomInitRotation : MonoBehaviour 
{
	StageManager stageManager;
	float maxStage;

	private Vector3 randRotation;
	public float maxXrotation;
	public float maxYrotation;
	public float maxZrotation;

	void Awake () 
	{
		stageManager = StageManager.instance;
		if(stageManager == null)
		{
			this.enabled = false;
			return;
		}

		maxStage = stageManager.stageSpecs.maxObjectVariety;
	}

	void OnEnable()
	{
		if(stageManager == null)
		{
			stageManager = StageManager.instance;
			maxStage = stageManager.stageSpecs.maxObjectVariety;
		}

		// With maxStage 4 at stage 6, t is 0.5, so maxXrotation 40 gives up to ±20 degrees. Lerp
		// clamps t, so stages at or below maxStage give no rotation.
		float t = (stageManager.CurrentStageNumber - maxStage) / maxStage;

		float xR = Mathf.Lerp(0.0f, maxXrotation, t);
		float yR = Mathf.Lerp(0.0f, maxYrotation, t);
		float zR = Mathf.Lerp(0.0f, maxZrotation, t);
		randRotation = new Vector3(Random.Range(-xR, xR), Random.Range(-yR, yR), Random.Range(-zR, zR));
		transform.rotation = Quaternion.Euler(randRotation);
	}
}
