using UnityEngine;

/// <summary>
/// This class is responsible for giving random alpha values to the renderer.
/// Attached to Stage 4 GameObject.
/// </summary>
public class RandomAlpha : MonoBehaviour 
{
	/// <summary>
	/// The minimum alpha value.
	/// </summary>
	public float minAlphaValue;

	/// <summary>
	/// The max alpha value.
	/// </summary>
	public float maxAlphaValue;

	/// <summary>
	/// The speed.
	/// </summary>
	public float speed;
	/// <summary>
	/// Margin at each end: the lerp approaches the target but never reaches it, so the direction
	/// flips just short of min or max.
	/// </summary>
	private float offset = 0.1f;
	private float targetAlpha;
	private SpriteRenderer sRenderer;
	private Color sColor;

	void Start () 
	{
		sRenderer = GetComponent<SpriteRenderer>();
		if(sRenderer == null)
		{
			this.enabled = false;
			return;
		}

		sColor = sRenderer.color;
		// A random end, so the alpha heads past a margin and the swing starts from any alpha.
		targetAlpha = Random.value > 0.5f ? minAlphaValue : maxAlphaValue;
	}
	
	void Update () 
	{
		// Sets the color of the sprite renderer with lerping.
		sRenderer.color = new Color(sColor.r, sColor.g, sColor.b, Mathf.Lerp(sRenderer.color.a, targetAlpha, Time.deltaTime * speed));

		// if the alpha value goes high, the alpha value will go back low and vice versa.
		if(sRenderer.color.a > maxAlphaValue - offset)
			targetAlpha = minAlphaValue;
		else if(sRenderer.color.a < minAlphaValue + offset)
			targetAlpha = maxAlphaValue;
	}
}
