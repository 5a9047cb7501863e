/*
 * Calls the inherited enable/disable hooks and, on each enable, gives a random yaw from -90 to 89
 * degrees.
 */
using UnityEngine;
using Utilities;

public class BackgroundChanger : SetActiveChildIndex
{
	void OnEnable()
	{
		Enabled();
		transform.rotation=Quaternion.Euler(0, Random.Range(-90,90), 0);
	}
	
	void OnDisable()
	{
		Disabled();
	}
}
