using UnityEngine;

namespace Utilities
{
	/// <summary>
	/// MonoBehaviour with a shortcut to this object's RectTransform, for scripts on UI objects.
	/// </summary>
	public class EMonoBehaviour : MonoBehaviour
	{
		public RectTransform rectTransform {
			get { return transform as RectTransform; }
		}
	}
}
