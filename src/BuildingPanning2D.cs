/*
 * Repeatedly sweeps a UI element's anchored position along diagonalVector, passing through its
 * starting position. Update counts time only while canShimmer is true. Every interval seconds it
 * starts a coroutine, which clears canShimmer, lerps from startPosition to endPosition, then snaps
 * back and sets canShimmer again.
 */
using UnityEngine;
using System.Collections;
using Utilities;

public class BuildingPanning2D : EMonoBehaviour {

	public float panDistance = 100f;
	public float panSpeed = 10f;
	public float interval = 3f;
	public Vector2 diagonalVector = new Vector2(0, 0);
	[Range(0, 1)]
	public float sliderVal;
	
	private float timer = 0f;
	private Vector2 move2D;
	
	private Vector2 initialPosition;
	private Vector2 endPosition;
	private Vector2 startPosition;

	private bool canShimmer = false;
	
	void Start ()
	{
		initialPosition = rectTransform.anchoredPosition;
		move2D = diagonalVector * panSpeed;
		// Example: initial (0,0), diagonalVector (1,1) and panDistance 100 give startPosition
		// (-100,-100) and endPosition (100,100).
		startPosition = initialPosition - (diagonalVector * panDistance);
		endPosition = initialPosition + (diagonalVector * panDistance);
	}
	
	void OnEnable()
	{
		timer = 0f;
		// A sweep cut short by disabling leaves sliderVal partway, so the next sweep resumes from
		// there.
		canShimmer = true;
	}
	
	void Update ()
	{
		if (canShimmer == false)
			return;
		
		timer += Time.deltaTime;
		
		if (timer > interval) //shimmer
		{
			timer = 0f;
			DoShimmer();
		}
	}
	
	void DoShimmer()
	{	
		StartCoroutine(DoingShimmer());
	}
	
	void ResetValues()
	{
		//pan back is done.
		rectTransform.anchoredPosition = startPosition;
		sliderVal = 0f;
		canShimmer = true;
	}

	IEnumerator DoingShimmer()
	{
		canShimmer = false;
		while (sliderVal < 1f)
		{
			rectTransform.anchoredPosition = Vector2.Lerp(startPosition, endPosition, sliderVal);
			// With panSpeed 10, sliderVal rises about 6.67 per second, so a sweep lasts roughly
			// 0.15 seconds.
			sliderVal += Time.deltaTime * (panSpeed / 1.5f);
			yield return new WaitForSeconds(0.01f);
		}
		ResetValues();
	}
}
