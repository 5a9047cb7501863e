/*
 * Fades a sprite's alpha back and forth between initialValue and finalValue, starting once the
 * delay has passed and running only while the sprite is within lookAtRange of the main camera.
 * Start zeroes the alpha, and the StartUpdate coroutine then sets the flag that Update waits for.
 */
using UnityEngine;
using System.Collections;

public class FadeEffect : MonoBehaviour 
{
	public float lookAtRange = 2500;
	public float speed = 1;
	public bool pingPong;
	public float initialValue;
	public float finalValue = 1;
	public float delay;

	private SpriteRenderer spriteRenderer;
	private Color sColor;
	private Transform camT;
	private bool active;
	private float ticker;
	private float alphaVal;
	private int flip;

	void Start () 
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		if(spriteRenderer == null)
		{
			this.enabled = false;
			return;
		}

		// Without a main camera the distance is measured to itself, which is zero, so the range
		// check passes whenever lookAtRange is nonzero.
		if(Camera.main != null)
			camT = Camera.main.transform;
		else
			camT = transform;

		// sColor keeps alpha 0, so adding a colour that holds only alphaVal sets the exact alpha.
		spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0);
		sColor = spriteRenderer.color;
		alphaVal = initialValue;
		flip = 1;

		StopCoroutine("StartUpdate");
		StartCoroutine(StartUpdate());
	}

	void Update()
	{
		if((transform.position - camT.position).sqrMagnitude < lookAtRange * lookAtRange && active)
		{
			if((transform.position - camT.position).sqrMagnitude < lookAtRange * lookAtRange)
			{
				// flip is +1 or -1 and reverses when ticker leaves the 0..1 band, giving a
				// back-and-forth fade between initialValue and finalValue.
				ticker += (Time.deltaTime * speed) * flip;
				if(ticker > 1f || ticker < 0f)
				{
					flip *= -1;
					ticker = Mathf.Clamp(ticker, 0f, 1f);
				}
			
				// Example: with initialValue 0, finalValue 1 and ticker 0.25, the alpha is 0.25.
				alphaVal = Mathf.Lerp(initialValue, finalValue, ticker);
				spriteRenderer.color = sColor + new Color(0, 0, 0, alphaVal);
			}
		}
	}

	/// <summary>
	/// Starts the update after a delay time given.
	/// </summary>
	/// <returns>The update.</returns>
	IEnumerator StartUpdate()
	{
		yield return new WaitForSeconds(delay);
		active = true;
	}
}
