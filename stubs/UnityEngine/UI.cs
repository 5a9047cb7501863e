// Stand-in for Unity's UI components (Image, Slider, Text) and UnityEvent. Part of the plain Unity
// stand-in: they hold their values, and the slider fires its event as Unity's does.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent<T0>
	{
		readonly List<System.Action<T0>> calls = new List<System.Action<T0>>();
		public void AddListener(System.Action<T0> call) { calls.Add(call); }
		public void RemoveListener(System.Action<T0> call) { calls.Remove(call); }
		public void Invoke(T0 arg) { foreach (var call in calls.ToArray()) call(arg); }
	}
}

// Scripts import these namespaces without using a member of them.
namespace UnityEngine.EventSystems { public class EventSystem : Behaviour { } }
namespace UnityEngine.SceneManagement { public static class SceneManager { } }

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	/// <summary>The value stays within minValue..maxValue; onValueChanged fires only when it changes.</summary>
	public class Slider : Behaviour
	{
		public class SliderEvent : Events.UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float min, max = 1, current;
		public bool wholeNumbers;

		public float minValue { get { return min; } set { min = value; Set(current); } }
		public float maxValue { get { return max; } set { max = value; Set(current); } }
		public float value { get { return current; } set { Set(value); } }

		void Set(float v)
		{
			v = Mathf.Clamp(v, min, max);
			if (wholeNumbers) v = (float)System.Math.Round(v);
			if (v == current) return;
			current = v;
			onValueChanged.Invoke(v);
		}
	}
}
