/*
 * Makes a sprite or UI image pulse by scaling its starting RGB toward black while keeping its
 * alpha. Start captures the colour and picks a random lower bound and speed. Update moves a lerp
 * factor between that bound and 1, reversing at each end, and optionally copies the main camera's
 * rotation. LateUpdate can also spin the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomFadeEffect : MonoBehaviour 
{	
	private SpriteRenderer sRenderer;
	private Image iRenderer;
	
	private float ticker = 0.0f;
	private float rMinTicker = 0.0f;
	private float fadeSpeed = 0.0f;
	private int flip = 1;
	/// <summary>
	/// Starting RGB, which is the full-brightness end of every lerp.
	/// </summary>
	private float[] _colorVal = new float[3];

	public float speed = 1.0f;
	public float minAlpha = 0.1f;
	public float maxAlpha = 0.7f;

	public enum ObjectType
	{
		SPRITERENDERER, IMAGE
	}
	public ObjectType objectType;

	public bool faceCamera = true;
	public bool isRotating;
	public float rotationSpeed;

	private Transform mainCamTransform;
	private Transform cachedTransform;

	private void Start () 
	{
		if (objectType == ObjectType.SPRITERENDERER) 
		{
			sRenderer = GetComponent<SpriteRenderer> ();
			_colorVal [0] = sRenderer.color.r;
			_colorVal [1] = sRenderer.color.g;
			_colorVal [2] = sRenderer.color.b;
		} 
		else 
		{
			iRenderer = GetComponent<Image> ();
			_colorVal [0] = iRenderer.color.r;
			_colorVal [1] = iRenderer.color.g;
			_colorVal [2] = iRenderer.color.b;
		}

		// Despite their names, minAlpha and maxAlpha bound the RGB lerp factor, not alpha.
		rMinTicker = Random.Range (minAlpha, maxAlpha);
		// fadeSpeed is chosen once here; a lower bound of 0.4 gives a rate between 0.1 and 0.4 per
		// second before speed is applied.
		fadeSpeed = Random.Range (0.1f,rMinTicker);
		ticker = rMinTicker;

		if (Camera.main != null) 
		{
			mainCamTransform = Camera.main.transform;
		}
		cachedTransform = transform;
	}

	private void Update () 
	{
		// flip sets the direction. For example, with fadeSpeed 0.25 and speed 1, ticker climbs
		// from 0.4 to 1 in 2.4 seconds.
		ticker += Time.deltaTime * (fadeSpeed*flip*speed);

		if (objectType == ObjectType.SPRITERENDERER) 
		{
			// Mathf.Lerp clamps its t to 0..1, so a ticker just past 1 still yields the original
			// colour.
			sRenderer.color = new Color (Mathf.Lerp (0.0f, _colorVal [0], ticker), 
			                             Mathf.Lerp (0.0f, _colorVal [1], ticker),
			                             Mathf.Lerp (0.0f, _colorVal [2], ticker),
			                             sRenderer.color.a);
		} 
		else 
		{
			iRenderer.color = new Color (Mathf.Lerp (0.0f, _colorVal [0], ticker), 
			                             Mathf.Lerp (0.0f, _colorVal [1], ticker),
			                             Mathf.Lerp (0.0f, _colorVal [2], ticker), 
			                             iRenderer.color.a);
		}
		
		// At the top, or below the current lower bound, pick a new lower bound and reverse
		// direction.
		if (ticker >= 1.0f || ticker < rMinTicker) 
		{
			rMinTicker = Random.Range (minAlpha, maxAlpha);
			flip *= -1;
			// Clamping pulls an overshoot back into range. A value below minAlpha is raised to
			// minAlpha.
			ticker = Mathf.Clamp (ticker, minAlpha, 1.0f);
		}

		if (faceCamera && mainCamTransform != null) 
		{
			cachedTransform.rotation = mainCamTransform.rotation;
		}
	}

	private float spinTime = 0.0f;
	private void LateUpdate()
	{
		// spinTime is total scaled time, so each frame's spin of spinTime * rotationSpeed degrees
		// keeps growing.
		spinTime += Time.deltaTime;
		if (isRotating && Time.timeScale > 0.0f) 
		{
			cachedTransform.Rotate (0, 0, spinTime * rotationSpeed);
		}
	}
}
