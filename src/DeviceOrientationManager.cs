/*
 * Shows either a portrait or a landscape UI panel under the canvas, depending on whether the
 * screen is taller than wide. Awake finds the canvas and both panels once. Update rechecks each
 * frame and acts only when the result differs from the cached one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeviceOrientationManager : MonoBehaviour
{
	const string canvas2DPath = "Canvas";
	const string portraitPanel2DPath = "Portrait Panel";
	const string landscapePanel2DPath = "Landscape Panel";

	Transform canvas2D;
	Transform landscapePanel2D;
	Transform portraitPanel2D;
	[SerializeField] public string orientation = string.Empty;

	bool cachedOrientation = true;

	void Awake ()
	{
		InitGameObjects ();
	}

	void OnEnable ()
	{
		// Stored inverted, so the first Update always sees a change and sets the panels.
		cachedOrientation = !IsPortrait ();
	}

	void InitGameObjects ()
	{
		canvas2D = GameObject.Find (canvas2DPath).transform;
		portraitPanel2D = canvas2D.FindChild(portraitPanel2DPath);
		landscapePanel2D = canvas2D.FindChild 	(landscapePanel2DPath);
	}

	void Update ()
	{
		
		if (IsPortrait () == cachedOrientation) {
			return;
		}
		if (IsPortrait ()) {
			orientation = "PORTRAIT";
			portraitPanel2D.gameObject.SetActive (true);
			landscapePanel2D.gameObject.SetActive (false);
		} else {
			orientation = "LANDSCAPE";
			landscapePanel2D.gameObject.SetActive (true);
			portraitPanel2D.gameObject.SetActive (false);
		}

		// The multiplayer object is swapped only while multiplayer is active.
		if (MonoSingleton<MultiplayerController>.instance.isActive) {
			MonoSingleton<UIManager>.instance.ChangeMultiplayerObject (IsPortrait ());
		}
		cachedOrientation = IsPortrait ();
	}

	public bool IsPortrait ()
	{
		// A square screen counts as landscape.
		return Screen.height > Screen.width;
	}
}
