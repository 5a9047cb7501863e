using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// It transitions colors of the certain objects through its color patterns.
/// Draws in the order of the array. 
/// Loads to the first entry index in the color pattern's array during load.
/// </summary>
public class ColorTransition : MonoBehaviour 
{
	/// <summary>
	/// Only IMAGE resolves a component this script colors; SPRITE_RENDERER (ColorTransitionSprite's)
	/// and MATERIAL make Start disable the script.
	/// </summary>
	public enum ColorType { IMAGE, SPRITE_RENDERER, MATERIAL };
	public enum TransitionType { LERP,  INSTANT };

	public ColorType colorType;
	public TransitionType transitionType;

	public Color32[] colorPatterns;

	public float transitionSpeed = 1f;

	private Color32 activeColor;
	private Component dComponent;
	private Image cRef;
	private float timer;
	private bool canTransition = true;

	/// <summary>
	/// Shows the first pattern color at once, so the first cycle starts from a known color.
	/// </summary>
	void Start () 
	{
		GetObjectType(colorType);
		// Turns the script off with no patterns or no matching component, so Update and the
		// coroutines never index an empty array.
		if(colorPatterns.Length < 1 || dComponent as Image == null)
		{
			this.enabled = false;
			return;
		}

		if(dComponent as Image != null)
			cRef = dComponent as Image;

		activeColor = colorPatterns[0];
		cRef.color = activeColor;
	}

	/// <summary>
	/// Disabling stops running coroutines and can leave canTransition false; this reset lets the
	/// cycle restart when enabled again.
	/// </summary>
	void OnEnable()
	{
		canTransition = true;
	}

	void Update () 
	{
		// Each coroutine clears this flag on its first line, so only one cycle runs at a time.
		// Update starts the next cycle as soon as one ends.
		if(!canTransition)
			return;

		switch(transitionType)
		{
			case TransitionType.LERP:
				StartCoroutine(LerpColorsCoroutine());
			break;

			case TransitionType.INSTANT:
				StartCoroutine(InstantColorsCoroutine());
			break;
		}
	}

	/// <summary>
	/// Lerps the colors.
	/// </summary>
	/// <returns>The colors.</returns>
	IEnumerator LerpColorsCoroutine()
	{
		canTransition = false;
		for(int i=0; i<colorPatterns.Length-1; i++)
		{
			float t = 0;

			// Color32.Lerp clamps t to 1, so the color reaches the target exactly and the loop
			// ends.
			while(cRef.color != colorPatterns[i+1])
			{
				t += Time.deltaTime * transitionSpeed;
				cRef.color = Color32.Lerp(colorPatterns[i], colorPatterns[i+1], t);
				yield return new WaitForSeconds(0.01f);
			}
		}
		canTransition = true;
	}

	/// <summary>
	/// Instants the colors.
	/// </summary>
	/// <returns>The colors.</returns>
	IEnumerator InstantColorsCoroutine()
	{
		// Waits before each color. For example, 3 patterns with transitionSpeed 1 take about 3
		// seconds per cycle.
		canTransition = false;
		for(int i=0; i<colorPatterns.Length; i++)
		{
			yield return new WaitForSeconds(transitionSpeed);
			cRef.color = colorPatterns[i];
		}
		canTransition = true;
	}

	private void GetObjectType(ColorType colorType)
	{
		switch(colorType)
		{
			case ColorType.IMAGE:
				Image iCheck = GetComponent<Image>();
				if(iCheck != null)
					dComponent = iCheck;
			break;

			case ColorType.MATERIAL:
			break;

			case ColorType.SPRITE_RENDERER:
				SpriteRenderer rCheck = GetComponent<SpriteRenderer>();
				if(rCheck != null)
					dComponent = rCheck;
			break;
		}
	}
}
