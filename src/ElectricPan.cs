using UnityEngine;
using System.Collections;

/// <summary>
/// this class is responsible for movement selected "electric particles" of Berry Energy Effect
/// </summary>
public class ElectricPan : MonoBehaviour
{
	private Transform		electricChild;					// reference of the electric particle of berry energy effect
	private Transform 		cTransform;						// for transform component caching
	private Vector3 		travelFrom;						// start position
	private Vector3 		travelTo;						// end position

	public float travelHeight;
	public float travelSpeed;
	public float delayTime;

	private float ticker;

	void Awake()
	{
		cTransform		= transform;
		electricChild 	= cTransform.FindChild("ElectricParticle");
	}

	/// <summary>
	/// Do the vectoring itself
	/// </summary>
	void OnEnable()
	{
		if(!electricChild) // if Null
		{
			this.enabled = false;
			return;
		}

		// The endpoints are taken at enable time, so the rise is measured from where the particle
		// is then.
		travelFrom 	= electricChild.position;	// set the current position as start position
		travelTo 	= electricChild.position + new Vector3(0, travelHeight, 0);	// set the end position raised on the y axis
	}

	void Update () 
	{
		if(!electricChild)
			return;

		// A travelSpeed of 2 gives one full rise in half a second; Vector3.Lerp clamps, so the
		// particle stays at the top while ticker is at or above 1.
		float previous = ticker;
		ticker += Time.deltaTime * travelSpeed;

		if(previous < 1f && ticker >= 1f)
			StartCoroutine(DelayTickerCoroutine(delayTime));	// once the particle has reached the end position, give delay in Coroutine

		electricChild.position = Vector3.Lerp(travelFrom, travelTo, ticker);
	}

	/// <summary>
	/// Delay the Ticker variable in Coroutine
	/// </summary>
	/// <returns>The ticker coroutine.</returns>
	/// <param name="delayTime">Total delay time, split between the hidden and the shown phase.</param>
	IEnumerator DelayTickerCoroutine(float delayTime)
	{
		// The particle stays visible at the top for half of delayTime, then hidden for the other
		// half. For example, delayTime 2 gives 1 second each.
		yield return new WaitForSeconds(delayTime / 2f);

		electricChild.gameObject.SetActive(false);

		yield return new WaitForSeconds(delayTime / 2f);

		ticker = 0;

		electricChild.gameObject.SetActive(true);
	}
}
