/*
 * Generic base class that gives each subclass T one shared instance through the static instance
 * property. The instance is found in the scene or created when needed.
 */
using UnityEngine;
using Utilities;

public abstract class MonoSingleton<T> : EMonoBehaviour where T : MonoSingleton<T>
{
	private static T _instance;
	protected MonoSingleton() { }

	public static bool hasInstance = false;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				// The scene is searched only while no instance is cached.
				_instance = (GameObject.FindObjectOfType(typeof(T)) as T);
			}

			if (_instance == null)
			{
				// When the scene has no T, a new GameObject carrying that component is created.
				_instance = new GameObject("Temp Instance of " + typeof(T), typeof(T)).GetComponent<T>();
			}
			hasInstance = true;
			return _instance;
		}
	}

	void OnApplicationQuit() => _instance = null;
}
