using UnityEngine;

/// <summary>
/// Single instance created on first access. Plays sound effects while they are on, and holds
/// whether music and effects are on.
/// </summary>
public class static_audiomanager {
	private static static_audiomanager _instance;
	private bool bgmOn = true;
	private bool sfxOn = true;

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
	}

	public void setSfxOn (bool on) {
		sfxOn = on;
	}
}
