using UnityEngine;
using System.Collections;
using Utilities;
using UnityEngine.SceneManagement;

/// <summary>
/// This class is for Shimmering that seen through the letters "Part 1 of 2" in Level Ending (Scene 4)
/// </summary>
public class PanningLoop : EMonoBehaviour 
{
	public enum Direction { HORIZONTAL, VERTICAL, DIAGONAL };

	/// <summary>
	/// The length of the panning part.
	/// </summary>
	public float panDistance = 100;

	/// <summary>
	/// The speed of panning.
	/// </summary>
	public float panSpeed = 10;

	/// <summary>
	/// The interval between re-panning.
	/// </summary>
	public float interval = 3;

	/// <summary>
	/// The selected direction to be lerped.
	/// </summary>
	public Direction selectedDirection;

	/// <summary>
	/// The definition of diagonal vector. Only needed if the selected direction is Diagnal.
	/// </summary>
	public Vector2 diagonalVector = new Vector2(0, 0);

	private float timer;

	private Vector2 move2D;

	private Vector2 initialPosition;

	private bool canShimmer;

	void Awake()
	{
		// Stored once, so every shimmer and every re-enable returns to the same anchored position.
		initialPosition = rectTransform.anchoredPosition;
	}

	void OnEnable()
	{
		timer = 0;
		// Disabling stops a running shimmer mid-way; this restores the start position and lets the
		// timer run again.
		rectTransform.anchoredPosition = initialPosition;
		canShimmer = true;
	}

	void Update () 
	{
		if(!canShimmer)
			return;

		// The timer only advances while no shimmer runs, so interval counts from the end of the
		// last shimmer.
		timer += Time.deltaTime;

		if(timer > interval)
		{
			timer = 0;
			DoShimmer();
		}
	}

	/// <summary>
	/// Does the shimmer according to the selected direction.
	/// </summary>
	void DoShimmer()
	{
		switch(selectedDirection)
		{
			case Direction.HORIZONTAL:
				move2D = new Vector2(panSpeed, 0);
			break;

			case Direction.VERTICAL:
				move2D = new Vector2(0, panSpeed);
			break;

			case Direction.DIAGONAL:
				// diagonalVector is scaled, not normalized, so its length changes the step size.
				// The default zero vector makes each shimmer end at once.
				move2D = diagonalVector * panSpeed;
			break;
		}

		StartCoroutine(DoingShimmer());
	}
	/// <summary>
	/// Resets the shimmering values.
	/// </summary>
	void ResetValues()
	{
		rectTransform.anchoredPosition = initialPosition;
		canShimmer = true;
	}

	/// <summary>
	/// The Method for actual shimmering.
	/// </summary>
	/// <returns>The shimmer.</returns>
	IEnumerator DoingShimmer()
	{
		canShimmer = false;
		// Steps move2D every 0.01 s until the offset reaches panDistance. panSpeed 10 with
		// panDistance 100 takes 10 steps; a zero step ends the shimmer at once.
		while(move2D.magnitude > 0 && (initialPosition - rectTransform.anchoredPosition).magnitude < panDistance)
		{		
			rectTransform.anchoredPosition +=  move2D;
			yield return new WaitForSeconds(0.01f);
		}
		ResetValues();
	}
}
