using UnityEngine;
using Utilities;

/// <summary>
/// This class holds the movement state of a missile.
/// </summary>
public class MissileMovement : EMonoBehaviour 
{
	public float duration;

	public ParticleSystem explosion;
	public ParticleSystem trail;
	public bool isActive;
	private int ranDir1;
	private int ranDir2;
	private float randX;
	private float randY;
	private float radiusRange = 30;
	private float ticker;
	private Vector3 newPos;
	private Vector3 oldPos;

	void Start () 
	{
		ranDir1		= Random.value > 0.5f ? 1 : -1;		// random direction sign
		ranDir2 	= Random.value > 0.5f ? 1 : -1;
		// With radiusRange 30, this is Range(1.5, 3000) / 100, so randX falls between 0.015 and
		// 30.
		randX		= Random.Range(radiusRange / 20, radiusRange * 100) / 100;
		// With radiusRange 30, randY falls between -30 and 30.
		randY		= Random.Range(-radiusRange, radiusRange);

		isActive	= true;
	}

	void Update () 
	{
	}
	
	/// <summary>
	/// Resets the ticker.
	/// </summary>
	public void InitializeRandomValues()
	{
		// Only the ticker is reset; the random direction values from Start are kept.
		ticker = 0;
	}
	
}
