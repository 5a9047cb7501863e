using UnityEngine;
using UnityEngine.UI;
using Utilities;

/// <summary>
/// This class translates the game object linearly by given X and Y axis.
/// </summary>
public class PanningEffect : EMonoBehaviour 
{
	public enum PanAxis { X, Y };

	/// <summary>
	/// The direction that translation moves.
	/// </summary> 
	public PanAxis panAxis;

	public float panLength;

	public float panSpeed;

	[Range(0f, 1f)]
	public float lerpPosition;

	private Vector2 endPos;

	private Vector2 startPos;

	private Vector2 pos2D;

	private Image im;

	void Start()
	{
		im = GetComponent<Image>();
		if(im == null)
		{
			this.enabled = false;
			return;
		}
	}

	void OnEnable()
	{
		Initialize();
	}

	void Update () 
	{
		// A panLength of 0 would make both endpoints the same point, so the update is skipped.
		if(panLength == 0)
			return;

		// The factor 0.1 makes panSpeed 1 take 10 seconds for one sweep from -panLength to
		// +panLength. Past 1, the position snaps back to the start.
		lerpPosition += Time.deltaTime * 0.1f * panSpeed;
		lerpPosition = lerpPosition > 1 ? 0 : lerpPosition;

		GetLerpedPosition(lerpPosition);
	}

	/// <summary>
	/// Initializes the values for a translation.
	/// </summary>
	void Initialize()
	{
		// The pan is symmetric around the anchor origin: it runs from -panLength to +panLength on
		// one axis.
		switch(panAxis)
		{
			case PanAxis.X:
				endPos = new Vector2(panLength, 0);
				startPos = new Vector2(-panLength, 0);
			break;

			case PanAxis.Y:
				endPos = new Vector2(0, panLength);
				startPos = new Vector2(0, -panLength);
			break;
		}

		// Applies the inspector lerpPosition at once, so the element starts at that point of the
		// sweep.
		GetLerpedPosition(lerpPosition);
	}

	/// <summary>
	/// Sets the anchored position lerped between the start and end positions.
	/// </summary>
	/// <param name="t">The Time variable to lerp with.</param>
	void GetLerpedPosition(float t)
	{
		pos2D = Vector2.Lerp(startPos, endPos, t);
		rectTransform.anchoredPosition = pos2D;
	}
}
