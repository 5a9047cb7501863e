using UnityEngine;
using System.Collections;
using Com.EpixCode.Util.Events.EpixEvents;
using Utilities;

public class VerticalRandomPanningLoop : EMonoBehaviour 
{
	public float panSpeed = 0.5f;

	private float panDistance;
	private Vector2 move2D;
	private Vector2 initialPosition;

	private bool isMoving = true;
	
	private void RandomizeMovement()
	{
		// The target is picked so the panel ends within 10 units either side of y = 0, whatever
		// its current offset.
		panDistance = Random.Range(-10 - rectTransform.anchoredPosition.y, 10 - rectTransform.anchoredPosition.y);

		if (panDistance > 0)
		{
			move2D = new Vector2(0, panSpeed);
		}
		else
		{
			move2D = new Vector2(0, -panSpeed);
		}
	}

	void OnEnable()
	{
		this.AddGlobalEventListener("EVENT_PLAY", PlayButtonPressedInMenu, 1);
		this.AddGlobalEventListener("EVENT_GAMEOVER", GameOverTriggered, 1);

		initialPosition = rectTransform.anchoredPosition;
		StartCoroutine("DoingShimmer");
	}

	IEnumerator DoingShimmer()
	{
		while ( isMoving )
		{
			RandomizeMovement();
			// panDistance only counts down toward zero; the panel moves a fixed panSpeed per frame
			// regardless, so travel depends on frame count rather than the chosen distance.
			while (Mathf.Abs(panDistance) > 1)
			{
				panDistance = Mathf.Lerp (panDistance, 0, Time.deltaTime * 2f);
				rectTransform.anchoredPosition += move2D;
				yield return new WaitForEndOfFrame();
			}
			// Once isMoving is false the loop ends; Play starts it again.
			yield return new WaitForSeconds(0.1f);
		}
	}

	void GameOverTriggered(EventObject eventObject)
	{
		isMoving = false;
	}

	void PlayButtonPressedInMenu(EventObject eventobject)
	{
		isMoving = true;
		// Stopped by name first, so a loop that has not ended yet does not run beside the new one.
		StopCoroutine("DoingShimmer");
		StartCoroutine("DoingShimmer");
	}
}
