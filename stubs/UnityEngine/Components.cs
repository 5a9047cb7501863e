// Stand-in for Unity's built-in components and settings that the scripts touch. Part of the plain
// Unity stand-in: they hold their data and nothing renders, simulates or plays sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
		public float fieldOfView = 60;
		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main => (Camera)Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true;
	}

	/// <summary>Keeps the triggers that are set until they are reset; no animation runs.</summary>
	public class Animator : Behaviour
	{
		public readonly HashSet<string> triggers = new HashSet<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
	}

	public class ParticleSystem : Component
	{
		public float startLifetime = 5;
		public int playCount { get; private set; }
		public void Play() { playCount++; }
		public void Clear() { }
	}

	/// <summary>A blank placeholder image with a name.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		/// <summary>A copy, as in Unity: changes count only when assigned back.</summary>
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material(string name) { this.name = name; }
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { }
	public struct RaycastHit { }

	public class ScriptableObject : Object { }
	public class StateMachineBehaviour : ScriptableObject { }

	public static class RenderSettings
	{
		public static Color fogColor = Color.white;
		public static Color ambientLight = Color.white;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public class AudioClip : Object { }

	public static class Resources
	{
		/// <summary>Every path gives a silent placeholder of that name.</summary>
		public static T Load<T>(string path) where T : Object, new() => new T { name = path };
	}

	public class AudioSource : Behaviour
	{
		/// <summary>There is no audio device here: the clip is not heard.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
}
