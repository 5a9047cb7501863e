/*
 * Bobs a UI model along one axis on a sine wave and shrinks its shadow as the model moves away
 * from it. OnEnable picks the axis and resets the model to the origin, and Update moves it each
 * frame while both transforms are assigned.
 */
using UnityEngine;
using Utilities;

public class TranslateWithShadow : EMonoBehaviour 
{
	public enum MovementType
	{
		Horizontal,
		Vertical,
		RANDOM

	}

	public MovementType movementType;
	public RectTransform shadow;
	public RectTransform model;

	public float range;
	public float speed;

	private Vector2 moveDirection;
	private Vector2 movement;

	private bool isActive = true;

	void OnEnable() 
	{
		isActive = (shadow != null && model != null);

		moveDirection = FindMovementRoute(movementType);

		model.anchoredPosition = Vector2.zero;
	}

	void Update() 
	{
		if (!isActive) { return; }

		TranslateModel();
	}

	void TranslateModel()
	{
		movement = moveDirection * Mathf.Sin(Time.time * speed);
		model.Translate(movement);
		ScaleShadow(shadow.anchoredPosition - model.anchoredPosition);
	}

	void ScaleShadow(Vector2 t)
	{
		var m = (model.anchoredPosition - shadow.anchoredPosition).magnitude * 0.1f;
		// Scale falls from 1 at zero distance to 1 - range at 10 units or more, where Lerp clamps.
		// With a range of 0.2 and a distance of 5, m is 0.5 and the scale is 0.9.
		var s = Mathf.Lerp(1f - range, 1f, 1f - m);
		shadow.localScale = Vector3.one * s;
	}

	Vector2 FindMovementRoute(MovementType m)
	{
		Vector2 moveDirection = Vector2.zero;
		switch (m)
		{
			// RANDOM leaves the direction at zero, so the model stays still.
			case MovementType.RANDOM: break;
			case MovementType.Horizontal: moveDirection = Vector2.right; break;
			case MovementType.Vertical: moveDirection = Vector2.up; break;
		}
		return moveDirection * range;
	}
}
