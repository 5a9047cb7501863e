using UnityEngine;

/// <summary>
/// Single instance created on first access. Plays sound effects while they are on, and keeps
/// whether music and effects are on in SaveData (both on at first).
/// </summary>
public class static_audiomanager {
	private const string bgmKey = "BGM_ON";
	private const string sfxKey = "SFX_ON";
	private static static_audiomanager _instance;
	private bool bgmOn;
	private bool sfxOn;

	private static_audiomanager () {
		SaveData.getInstance.addBoolData (bgmKey, true);
		SaveData.getInstance.addBoolData (sfxKey, true);
		bgmOn = SaveData.getInstance.getBoolData (bgmKey);
		sfxOn = SaveData.getInstance.getBoolData (sfxKey);
	}

	public static static_audiomanager getInstance {
		get {
			if (_instance == null) {
				_instance = new static_audiomanager ();
			}
			return _instance;
		}
	}

	public void play_sfx (string path, Vector3 position, float volume) {
		play_sfx (path, position, volume, 128, false);
	}

	public void play_sfx (string path, Vector3 position, float volume, int priority, bool flag) {
		if (sfxOn) {
			AudioSource.PlayClipAtPoint (Resources.Load<AudioClip> (path), position, volume);
		}
	}

	public bool isBGMOn () {
		return bgmOn;
	}

	/// <summary>
	/// The toggles flip the setting and return the new state.
	/// </summary>
	public bool toggleBGM () {
		bgmOn = !bgmOn;
		return bgmOn;
	}

	public bool toggleSFX () {
		sfxOn = !sfxOn;
		return sfxOn;
	}

	public void setBgmOn (bool on) {
		bgmOn = on;
		SaveData.getInstance.setBoolData (bgmKey, on);
	}

	public void setSfxOn (bool on) {
		sfxOn = on;
		SaveData.getInstance.setBoolData (sfxKey, on);
	}
}
