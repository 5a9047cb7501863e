/*
 * Wraps PlayerPrefs behind a single lazily created instance. add stores a key only when it is
 * absent, and set overwrites a key only when it already exists. Reads return an empty string, 0,
 * 0.0 or false for missing keys. Bools are stored as ints 1 and 0, and saveData calls
 * PlayerPrefs.Save to write to disk.
 */
using UnityEngine;

public class SaveData  
{
	private static SaveData _instance = null;
	/// <summary>
	/// Created on first access and returned on every later call.
	/// </summary>
	public static SaveData getInstance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = new SaveData();
			}
			return _instance;
		}
	}

	#region written on thought of saving only when not exists
	/// <summary>
	/// An existing key keeps its stored value and the new value is dropped, so a default added at
	/// launch is not overwritten.
	/// </summary>
	public void addStringData(string key, string value)
	{
		if (!PlayerPrefs.HasKey(key)) 
		{
			PlayerPrefs.SetString(key, value);
		}
	}

	public void addIntData(string key, int value)
	{
		if (!PlayerPrefs.HasKey(key)) 
		{
			PlayerPrefs.SetInt(key, value);
		}
	}

	public void addFloatData(string key, float value)
	{
		if (!PlayerPrefs.HasKey(key)) 
		{
			PlayerPrefs.SetFloat(key, value);
		}
	}

	public void addBoolData(string key, bool value)
	{
		if (!PlayerPrefs.HasKey(key)) 
		{
			PlayerPrefs.SetInt(key, boolToInt(value));
		}
	}
	#endregion

	#region Loading==================
	public string getStringData(string key)
	{
		if (PlayerPrefs.HasKey (key)) 
		{
			return PlayerPrefs.GetString (key);
		}
		// A stored empty string and a missing key look the same to callers.
		return string.Empty;
	}

	public int getIntData(string key)
	{
		if (PlayerPrefs.HasKey (key)) 
		{
			return PlayerPrefs.GetInt (key);
		}
		return 0;
	}

	public float getFloatData(string key)
	{
		if (PlayerPrefs.HasKey (key)) 
		{
			return PlayerPrefs.GetFloat (key);
		}
		return 0.0f;
	}

	public bool getBoolData(string key)
	{
		if (PlayerPrefs.HasKey (key)) 
		{
			// Any nonzero int reads as true, including one written with setIntData.
			return intToBool(PlayerPrefs.GetInt (key));
		}
		return false;
	}
	#endregion

	#region overwrite save data==================
	/// <summary>
	/// If the key was never added, nothing is stored, so call the matching add method first.
	/// </summary>
	public void setStringData(string key, string value)
	{
		if (PlayerPrefs.HasKey(key)) 
		{
			PlayerPrefs.SetString(key, value);
		}
	}
	
	public void setIntData(string key, int value)
	{
		if (PlayerPrefs.HasKey(key)) 
		{
			PlayerPrefs.SetInt(key, value);
		}
	}
	
	public void setFloatData(string key, float value)
	{
		if (PlayerPrefs.HasKey(key)) 
		{
			PlayerPrefs.SetFloat(key, value);
		}
	}
	
	public void setBoolData(string key, bool value)
	{
		if (PlayerPrefs.HasKey(key)) 
		{
			PlayerPrefs.SetInt(key, boolToInt(value));
		}
	}
	#endregion

	#region on save=============

	// call only on disable/destroy
	public void saveData()
	{
		PlayerPrefs.Save ();
	}

	public void deleteData(string key)
	{
		// After deletion, set calls on this key are ignored until an add stores it again.
		PlayerPrefs.DeleteKey (key);
	}

	public void deleteAllData()
	{
		PlayerPrefs.DeleteAll ();
	}

	#endregion

	#region Utils =================
	private int boolToInt(bool val)
	{
		if (val) 
		{
			return 1;
		}
		return 0;
	}
	
	private bool intToBool(int val)
	{
		if (val != 0) 
		{
			return true;
		}
		return false;
	}
	#endregion
}
