/*
 * Turns off vsync at start so that target caps the frame rate.
 */
using UnityEngine;

public class TargetFrameRate : MonoBehaviour {
	
	public int target = 60;

	void Start() 
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = target;
	}
}
