/*
 * Pulses an object's scale on the axes chosen by scaleType. It adds to the starting scale an
 * amount that swings between minScale and maxScale with the absolute sine of time.
 */
using UnityEngine;
using Utilities;


/// <summary>
/// This script is for flickering texts and UI elements.
/// </summary>
public class FlickeringScale : EMonoBehaviour 
{
	public float flickerSpeed = 2;

	public float minScale = 0.5f;

	public float maxScale = 1;

	public enum ScaleType { ALL, X, Y, Z };

	public ScaleType scaleType;

	private float ticker;
	
	private Vector3 originalScale;

	private Vector3 scaleRegion;

	void Awake()
	{
		originalScale = transform.localScale;
		// scaleType is read only here, so changing it later has no effect.
		scaleRegion = GetScaleType(scaleType);
	}

	void Update () 
	{
		// The absolute value folds the sine into 0..1, so each pulse lasts pi/flickerSpeed
		// seconds; speed 2 gives about 1.57 s.
		ticker = Mathf.Sin(Time.time * flickerSpeed);
		transform.localScale = originalScale + scaleRegion * Mathf.Lerp(minScale, maxScale, Mathf.Abs(ticker));
	}

	Vector3 GetScaleType(ScaleType scaleType)
	{
		Vector3 retVal = Vector3.zero;

		switch(scaleType)
		{
			case ScaleType.ALL:
				retVal = Vector3.one;
			break;

			case ScaleType.X:
				retVal = Vector3.right;
			break;

			case ScaleType.Y:
				retVal = Vector3.up;
			break;

			case ScaleType.Z:
				retVal = Vector3.forward;
			break;
		}

		return retVal;
	}
}
