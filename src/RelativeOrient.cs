using UnityEngine;

/// <summary>
/// This script is for orienting the position of stage 8's level curve's ground mesh effect.
/// Attached to LevelCurve gameObject of Stage 8.
/// </summary>
[ExecuteInEditMode]
public class RelativeOrient : MonoBehaviour 
{
	/// <summary>
	/// The refresh.
	/// </summary>
	public bool refresh;

	/// <summary>
	/// The hit.
	/// </summary>
	private RaycastHit hit = new RaycastHit();
	/// <summary>
	/// Hides the inherited transform property inside this class.
	/// </summary>
	Transform transform;

	/// <summary>
	/// ExecuteInEditMode makes Start and Update run in the editor too; both have no effect.
	/// </summary>
	void Start () 
	{
	}

	void Update () 
	{
	}
}
