using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the road: its vertices in order (laid by TerrainDisplayer) and the player's place on it.
/// </summary>
public class VertexManager : MonoSingleton<VertexManager> {

	public List<Vector3> vertices = new List<Vector3> ();

	/// <summary>
	/// The vertex the player has last passed (Movable).
	/// </summary>
	public int currentIndex;

	/// <summary>
	/// False until the road has been started; TerrainDisplayer starts it afresh while false.
	/// </summary>
	public bool initialized;

	public Dictionary<int, int> prefabIndexMap = new Dictionary<int, int> ();
}
