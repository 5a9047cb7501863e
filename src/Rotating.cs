using UnityEngine;
using Utilities;

/// <summary>
/// This class makes the gameObject rotate.
/// </summary>
public class Rotating : EMonoBehaviour
{
	/// <summary>
	/// Set the direction to RandomizeClockwiseRotation, if yoe want to randomize the rotation in different speeds 
	/// </summary> 
	public bool RandomizeClockwiseRotation;

	/// <summary>
	/// Rotates around the X Axis, if you set the xAxis field on/true
	/// </summary>
	public bool xAxis;

	/// <summary>
	/// Rotates around the Y Axis, if you set the yAxis field on/true
	/// </summary>
	public bool yAxis;

	/// <summary>
	/// Rotates around the Z Axis, if you set the zAxis field on/true
	/// </summary>
	public bool zAxis;

	/// <summary>
	/// The speed of rotation. It is recalculated from the current stage on enable, with a random sign.
	/// </summary>
	public float rotationSpeed = 0.5f;

	[System.NonSerialized]
	public bool Clockwise = false;

	private Vector3 rotDirection;

	StageManager stageManager;

	void Awake()
	{
		stageManager = StageManager.instance;
		rotDirection = Vector3.zero;
	}

	void OnEnable()
	{
		// Stages 2 and 3 also give 0 after the clamp. Stage 7 gives 1, and the cap of 6 is reached
		// at stage 27.
		if(stageManager.CurrentStageNumber < 2)
			rotationSpeed = 0;
		else
			rotationSpeed = Mathf.Clamp((stageManager.CurrentStageNumber - 3f) / 4f, 0, 6);
		
		// A random sign makes about half the objects spin the other way.
		rotationSpeed =  Random.value > 0.5f ? -rotationSpeed : rotationSpeed;

		// Matched by the exact object name; renaming the object loses the halving.
		if(gameObject.name == "BlockerPenta")
			rotationSpeed /= 2;

		rotDirection = new Vector3(xAxis ? rotationSpeed : 0, yAxis ? rotationSpeed : 0, zAxis ? rotationSpeed : 0);
	}

	void FixedUpdate()
	{
		// Degrees per physics step, so the turn rate follows the fixed timestep and not the frame
		// rate.
		transform.Rotate(rotDirection);
	}
}
